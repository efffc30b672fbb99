/*
 * Lists the team's lobby states, from reconnect and readiness through searching, connecting and
 * waiting.
 */
namespace NORLAVEX.Lobby.Screens
{
    public enum LobbyTeamStatus
    {
        Reconnect,
        Ready,
        NotReady,
        Searching,
        Connecting,
        Waiting,
        WaitingFinish
    }
}
