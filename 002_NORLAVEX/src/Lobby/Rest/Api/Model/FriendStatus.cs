/*
 * Friend presence states, running from Offline, the default, to InBattle.
 */
namespace NORLAVEX.Lobby.Rest.Api.Model
{
    public enum FriendStatus
    {
        Offline, Online, InTeam, InBattle
    }
}
