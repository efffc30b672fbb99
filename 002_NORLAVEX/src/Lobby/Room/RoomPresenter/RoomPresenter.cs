using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Room.RoomPresenter
{
    /// <summary>
    /// The room screen shown while a solo battle gathers its players.
    /// </summary>
    public class RoomPresenter : WindowPresenter
    {
    }
}
