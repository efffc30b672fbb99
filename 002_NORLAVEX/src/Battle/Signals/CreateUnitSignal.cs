using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Asks for a unit to be created from a player's profile.
    /// </summary>
    public sealed class CreateUnitSignal : ISignalModel
    {
        public UnitProfile UnitProfile { get; set; }
    }
}
