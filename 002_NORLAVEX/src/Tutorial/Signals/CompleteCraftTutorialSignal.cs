using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired when the lobby craft tutorial scenario completes.
    /// </summary>
    public sealed class CompleteCraftTutorialSignal : ISignalModel
    {
    }
}
