/*
 * Filter strategy whose Available returns true for every accessory object.
 */
using Design.Model.Entity;
using NORLAVEX.Core.List.ListFilter;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Accessories
{
    public sealed class AccessoryFilterStrategy : IListFilterStrategy<AccessoryObject>
    {
        public bool Available(AccessoryObject value)
        {
            return true;
        }
    }
}
