/*
 * Popup window that adds nothing to the base WindowPresenter behaviour.
 */
#region Using Directives

using NORLAVEX.Core.ZenjectUi.Presenters;

#endregion

namespace NORLAVEX.Lobby.Popups.Squad
{
    public class SquadModeUnlockedPopup : WindowPresenter
    {
    }
}
