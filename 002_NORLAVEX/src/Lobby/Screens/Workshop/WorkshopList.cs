/*
 * Specialises the filtered list for workshop items. Items are spawned from an injected pool, a
 * filter strategy is registered for every WorkshopFilterType value, and no comparers are
 * registered. On destroy, every current item goes back to the pool before the base teardown runs.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Pool;
using UnityEngine.EventSystems;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// The workshop's outfits, filtered by category or worn; items come from the pool. A drag of
    /// the list is reported by OnBeginDragAction.
    /// </summary>
    public class WorkshopList : FilteredListController<WorkshopListItem, WorkshopItemModel, WorkshopFilterType>, IBeginDragHandler
    {
        [Inject, UsedImplicitly] private readonly WorkshopItemPool _itemPool;

        public event Action OnBeginDragAction;

        public void OnBeginDrag(PointerEventData eventData)
        {
            OnBeginDragAction?.Invoke();
        }

        protected override WorkshopListItem CreateItem()
        {
            return _itemPool.Spawn();
        }

        /// <summary>
        /// Left empty, so no sort comparer is registered for any filter type.
        /// </summary>
        protected override void InitializeComparers(Dictionary<WorkshopFilterType, IListComparer<WorkshopItemModel>> comparers)
        {
        }

        protected override void InitializeFilters(Dictionary<WorkshopFilterType, IListFilterStrategy<WorkshopItemModel>> filters)
        {
            // Every enum value gets a strategy, so a newly added filter type is covered at once
            // and falls to the strategy's default case.
            foreach (WorkshopFilterType filterType in Enum.GetValues(typeof(WorkshopFilterType)))
            {
                filters.Add(filterType, new WorkshopFilterStrategy(filterType));
            }
        }

        protected override void OnDestroy()
        {
            // Items go back to the pool before base.OnDestroy runs.
            foreach (var item in Items)
            {
                _itemPool.Despawn(item);
            }

            base.OnDestroy();
        }
    }
}
