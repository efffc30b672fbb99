using NORLAVEX.Battle.Unit;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Fired after a unit is built, with the player id it belongs to.
    /// </summary>
    public sealed class UnitCreatedSignal : ISignalModel
    {
        public int PlayerId { get; set; }

        public IUnitController UnitController { get; set; }
    }
}
