using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired when the player skips the battle tutorial.
    /// </summary>
    public sealed class SkipBattleTutorialSignal : ISignalModel
    {
    }
}
