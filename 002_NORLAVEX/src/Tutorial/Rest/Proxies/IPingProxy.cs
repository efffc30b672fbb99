/*
 * Pings the server and reports success, or an IErrorInfo on failure.
 */
using System;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Tutorial.Rest.Proxies
{
    public interface IPingProxy
    {
        void Ping(Action success, Action<IErrorInfo> fail);
    }
}
