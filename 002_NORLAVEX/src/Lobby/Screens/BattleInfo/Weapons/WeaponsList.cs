using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Weapons
{
    /// <summary>
    /// List of weapons whose items are spawned from a pool; it registers no comparers or filters,
    /// so entries keep the order they are given.
    /// </summary>
    public sealed class WeaponsList : FilteredListController<WeaponListItem, Weapon, int>
    {
        [Inject, UsedImplicitly]
        private WeaponItemPool _weaponItemPool;

        protected override WeaponListItem CreateItem()
        {
            return _weaponItemPool.Spawn();
        }

        protected override void InitializeComparers(System.Collections.Generic.Dictionary<int, IListComparer<Weapon>> comparers)
        {
        }

        protected override void InitializeFilters(System.Collections.Generic.Dictionary<int, IListFilterStrategy<Weapon>> filters)
        {
        }
    }
}
