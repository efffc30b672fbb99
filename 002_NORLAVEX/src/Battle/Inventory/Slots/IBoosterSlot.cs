using NORLAVEX.Lobby.Boosters;

namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// A single-booster slot that accepts boosters of one type.
    /// </summary>
    public interface IBoosterSlot : INonStackableSlot<IBooster>
    {
        BoosterType BoosterType { get; }
    }
}
