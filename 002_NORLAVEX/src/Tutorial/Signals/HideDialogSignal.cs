using NORLAVEX.Core.Signals;

namespace NORLAVEX.Tutorial.Signals
{
    /// <summary>
    /// Fired when a tutorial dialog is hidden; Key is the localization key it was shown with.
    /// </summary>
    public sealed class HideDialogSignal : ISignalModel
    {
        public string Key { get; set; }
    }
}
