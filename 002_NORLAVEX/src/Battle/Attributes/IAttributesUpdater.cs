using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Attributes
{
    /// <summary>
    /// Recomputes a unit's attributes and those of its active weapon and sends them as syncs for
    /// the given player id.
    /// </summary>
    public interface IAttributesUpdater
    {
        void RecalculateAttributes(IUnitController unitController, int playerId);
    }
}
