/*
 * Holds the item list as a single reactive collection, so observers can subscribe to additions and
 * removals.
 */
using UniRx;

namespace Templates.ItemList
{
    public class ItemCollectionModel
    {
        /// <summary>
        /// Readonly, so subscribers keep the same collection for the model's lifetime.
        /// </summary>
        private readonly ReactiveCollection<ItemModel> _items;

        public ReactiveCollection<ItemModel> Items
        {
            get { return _items; }
        }

        public ItemCollectionModel()
        {
            _items = new ReactiveCollection<ItemModel>();
        }
    }
}
