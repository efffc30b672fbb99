using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Pool;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Weapons
{
    /// <summary>
    /// List of weapons whose items are spawned from a pool, in the order they are given.
    /// </summary>
    public sealed class WeaponsList : ListController<WeaponListItem, Weapon>
    {
        [Inject, UsedImplicitly]
        private WeaponItemPool _weaponItemPool;

        protected override WeaponListItem CreateItem()
        {
            return _weaponItemPool.Spawn();
        }
    }
}
