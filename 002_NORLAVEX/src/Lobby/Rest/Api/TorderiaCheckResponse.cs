/*
 * Reply whose CanReconnect flag says whether reconnecting is possible; it reads false when the key
 * is missing.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class TorderiaCheckResponse : Convertable<TorderiaCheckResponse>
    {
        [JsonProperty("canReconnect", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool CanReconnect { get; set; }
    }
}
