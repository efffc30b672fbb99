using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Fired once the battle scene is ready; the client connects to the battle it names.
    /// </summary>
    public sealed class InitializeBattleSignal : ISignalModel
    {
        public IBattleInfo BattleInfo { get; set; }
    }
}
