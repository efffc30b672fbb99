/*
 * Fetches the endpoints response for a given platform and version string. Unlike most proxies
 * here, it does not extend IProxy.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IMetadataProxy
    {
        void GetEndpoints(string platform, string version, Action<EndpointsResponse> success, Action<IErrorInfo> fail);
    }
}
