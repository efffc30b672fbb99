using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Battle.Popups
{
    /// <summary>
    /// Spectator view of a squad match, set in the popup layer when a dead player continues
    /// watching.
    /// </summary>
    public class SquadBattleSpectatorPopup : WindowPresenter
    {
    }
}
