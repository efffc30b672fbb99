using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Fired when spectating finds nobody alive left to watch.
    /// </summary>
    public sealed class SpectateDisconnectSignal : ISignalModel
    {
    }
}
