/*
 * Mirrors two signals onto the shared ItemCollectionModel: a refresh rewrites its Items list and a
 * select sets IsSelected across it. Both handlers are live only between Initialize and Dispose.
 */
using System;
using JetBrains.Annotations;
using Zenject;

namespace Templates.ItemList
{
    /// <summary>
    /// Keeps the shared item list: a refresh replaces its items, a selection marks one item and
    /// clears the others.
    /// </summary>
    public class ItemService : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        [Inject, UsedImplicitly] private readonly ItemCollectionModel _collection;

        public void Initialize()
        {
            _signalBus.Subscribe<RefreshItemsSignal>(OnRefreshItems);
            _signalBus.Subscribe<ItemSelectSignal>(OnItemSelect);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<RefreshItemsSignal>(OnRefreshItems);
            _signalBus.TryUnsubscribe<ItemSelectSignal>(OnItemSelect);
        }

        private void OnRefreshItems(RefreshItemsSignal signal)
        {
            _collection.Items.Clear();
            // A null Items list in the signal leaves the collection empty rather than throwing.
            signal.Items?.ForEach(_collection.Items.Add);
        }

        private void OnItemSelect(ItemSelectSignal signal)
        {
            foreach (var item in _collection.Items)
            {
                // Comparison is by reference, so a model not in the collection, or a null one,
                // deselects every item.
                item.IsSelected.Value = item == signal.Item;
            }
        }
    }
}
