/*
 * Declares a status call whose fail callback receives no error details.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ILobbyProxy
    {
        void GetStatus(Action<TorderiaStatusResponse> success,
            Action fail);
    }
}
