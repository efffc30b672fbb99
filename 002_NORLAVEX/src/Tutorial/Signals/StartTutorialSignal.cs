using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired to start the battle tutorial's scenarios.
    /// </summary>
    public sealed class StartTutorialSignal : ISignalModel
    {
    }
}
