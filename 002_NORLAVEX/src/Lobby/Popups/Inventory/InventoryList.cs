/*
 * Configures a filtered list of integer inventory items: rows are spawned from an injected pool,
 * no comparers are registered, and three filter strategies are keyed by filter type.
 */
using System.Collections.Generic;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Popups.Inventory
{
    public class InventoryData
    {
    }
    
    public class InventoryList : FilteredListController<InventoryItem, int, ListFilterType>
    {
        [Inject] private ListPool _listPool;

        protected override InventoryItem CreateItem() => _listPool.Spawn();

        protected override void InitializeComparers(Dictionary<ListFilterType, IListComparer<int>> comparers)
        {
        }

        protected override void InitializeFilters(Dictionary<ListFilterType, IListFilterStrategy<int>> filters)
        {
            // Dictionary.Add throws on a duplicate key, so each filter type can be registered only
            // once.
            filters.Add(ListFilterType.None, new ListFilterStrategy());
            filters.Add(ListFilterType.Even, new EvenListFilterStrategy());
            filters.Add(ListFilterType.Odd, new OddListFilterStrategy());
        }
    }
}
