using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The addresses the game talks to, for this platform and version: the REST API and the file server.
    /// </summary>
    public sealed class EndpointsResponse : Convertable<EndpointsResponse>
    {
        [JsonProperty("envBaseUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvBaseUrl { get; set; }

        [JsonProperty("cdnBaseUrl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CdnBaseUrl { get; set; }
    }
}
