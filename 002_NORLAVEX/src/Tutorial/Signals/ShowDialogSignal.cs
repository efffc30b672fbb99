using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired when a tutorial dialog is shown; Key is its localization key.
    /// </summary>
    public sealed class ShowDialogSignal : ISignalModel
    {
        public string Key { get; set; }
    }
}
