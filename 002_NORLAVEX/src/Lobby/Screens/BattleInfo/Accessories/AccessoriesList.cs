/*
 * Filtered list of accessory objects with int keys. Its items are taken from the accessory item
 * pool, and it registers no comparers and no filters.
 */
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Accessories
{
    public sealed class AccessoriesList : FilteredListController<AccessoryListItem, AccessoryObject, int>
    {
        [Inject, UsedImplicitly]
        private AccessoryItemPool _accessoryItemPool;

        protected override AccessoryListItem CreateItem()
        {
            // Items are spawned from the injected pool rather than created directly.
            return _accessoryItemPool.Spawn();
        }

        protected override void InitializeComparers(System.Collections.Generic.Dictionary<int, IListComparer<AccessoryObject>> comparers)
        {
        }

        protected override void InitializeFilters(System.Collections.Generic.Dictionary<int, IListFilterStrategy<AccessoryObject>> filters)
        {
        }
    }
}
