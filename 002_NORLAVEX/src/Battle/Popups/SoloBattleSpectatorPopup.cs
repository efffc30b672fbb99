using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Battle.Popups
{
    /// <summary>
    /// Spectator view of a solo match, set in the popup layer when a dead player continues
    /// watching.
    /// </summary>
    public class SoloBattleSpectatorPopup : WindowPresenter
    {
    }
}
