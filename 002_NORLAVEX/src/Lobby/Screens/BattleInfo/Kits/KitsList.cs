/*
 * Filtered list of kit models. Its items come from the kit item pool, and it registers no
 * comparers. It registers three filters by KitType.
 */
using JetBrains.Annotations;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Kits
{
    public sealed class KitsList : FilteredListController<KitListItem, KitModel, int>
    {
        [Inject, UsedImplicitly]
        private KitItemPool _kitItemPool;

        protected override KitListItem CreateItem()
        {
            return _kitItemPool.Spawn();
        }

        protected override void InitializeComparers(
            System.Collections.Generic.Dictionary<int, IListComparer<KitModel>> comparers)
        {
        }

        protected override void InitializeFilters(
        System.Collections.Generic.Dictionary<int, IListFilterStrategy<KitModel>> filters)
        {
            // Keys 0, 1 and 2 select All, Attack and Defence. Dictionary.Add throws on a duplicate
            // key, so each key may be added only once.
            filters.Add(0, new KitFilterStrategy(KitType.All));
            filters.Add(1, new KitFilterStrategy(KitType.Attack));
            filters.Add(2, new KitFilterStrategy(KitType.Defence));
        }
    }
}
