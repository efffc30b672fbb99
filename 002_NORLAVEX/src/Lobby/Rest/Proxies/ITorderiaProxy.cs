using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ITorderiaProxy
    {
        /// <summary>
        /// Both TordeRia calls fail with no error details, because fail takes no argument.
        /// </summary>
        void Enter(GameMode mode, Action<TorderiaEnterResponse> success, Action fail);

        void GetStatus(Action<TorderiaStatusResponse> success, Action fail);
    }
}
