using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Popups.Friends
{
    /// <summary>
    /// The friends popup, opened from the lobby's friends button (hidden for now). Its lists come
    /// with the friends job.
    /// </summary>
    public sealed class FriendsPopup : WindowPresenter
    {
    }
}
