using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Matchmaking: enters a room of a game mode and reads the room of the player's current battle.
    /// </summary>
    public sealed class TorderiaProxy : Proxy, ITorderiaProxy
    {
        protected override string RootPath => "torderia";

        protected override void OnDispose()
        {
        }

        public void Enter(GameMode mode, Action<TorderiaEnterResponse> success, Action fail)
        {
            PostRequest("enter/" + mode, string.Empty, success, error => fail());
        }

        public void GetStatus(Action<TorderiaStatusResponse> success, Action fail)
        {
            GetRequest("status", string.Empty, success, error => fail());
        }
    }
}
