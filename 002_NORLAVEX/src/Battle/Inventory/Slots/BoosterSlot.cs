/*
 * A non-stackable booster slot that also records which booster type it is for.
 */
using NORLAVEX.Lobby.Boosters;

namespace NORLAVEX.Battle.Inventory.Slots
{
    public class BoosterSlot : NonStackableSlot<IBooster>, IBoosterSlot
    {
        public BoosterSlot(BoosterType boosterType)
        {
            BoosterType = boosterType;
        }
        
        public BoosterType BoosterType { get; }
    }
}
