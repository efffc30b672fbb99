using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Screens.BattleInfo
{
    /// <summary>
    /// The battle info screen, opened from the lobby's battle info button. Its catalogue of kits
    /// and accessories comes with the battle info job.
    /// </summary>
    public sealed class BattleInfoPresenter : WindowPresenter
    {
    }
}
