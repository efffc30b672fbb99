/*
 * Fetches endpoint configuration for a given platform and client version and returns the whole
 * response to the caller.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class MetadataProxy : Proxy, IMetadataProxy
    {
        protected override string RootPath => "metadata";

        public void GetEndpoints(string platform, string version, Action<EndpointsResponse> success,
            Action<IErrorInfo> fail)
        {
            // Platform and version become path segments; for example, "android" and "1.2" give
            // "endpoints/android/1.2".
            GetRequest<EndpointsResponse>("endpoints/" + platform + "/" + version, string.Empty, response =>
            {
                success?.Invoke(response);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        protected override void OnDispose()
        {
        }
    }
}
