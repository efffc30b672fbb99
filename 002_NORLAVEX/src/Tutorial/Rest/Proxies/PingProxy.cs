/*
 * Issues the inherited GetRequest for "authorized" under root path "ping", with an empty string
 * argument, passing both callbacks straight through; disposal adds nothing.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;

namespace NORLAVEX.Tutorial.Rest.Proxies
{
    public class PingProxy : Proxy, IPingProxy
    {
        protected override string RootPath => "ping";

        public void Ping(Action success, Action<IErrorInfo> fail)
        {
            GetRequest("authorized", string.Empty,
                success,
                fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
