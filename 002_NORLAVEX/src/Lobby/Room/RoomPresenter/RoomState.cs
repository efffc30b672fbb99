/*
 * Lists the room presenter's stages, from waiting for players to BattleStartsIn.
 */
namespace NORLAVEX.Lobby.Room.RoomPresenter
{
    public enum RoomState
    {
        WaitingForPlayers = 0,
        AllPlayersConnected = 1,
        BattleStartsIn = 2
    }
}
