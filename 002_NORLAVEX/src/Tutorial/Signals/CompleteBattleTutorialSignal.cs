using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired when the battle tutorial ends, whether finished or skipped.
    /// </summary>
    public sealed class CompleteBattleTutorialSignal : ISignalModel
    {
        public bool Skipped { get; set; }
    }
}
