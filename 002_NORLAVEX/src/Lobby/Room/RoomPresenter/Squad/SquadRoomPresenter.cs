namespace NORLAVEX.Lobby.Room.RoomPresenter.Squad
{
    /// <summary>
    /// The room screen of a squad battle.
    /// </summary>
    public class SquadRoomPresenter : RoomPresenter
    {
    }
}
