using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A text the server keeps for this client under a key; null when none is kept.
    /// </summary>
    public sealed class CacheStringResponse : Convertable<CacheStringResponse>
    {
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }
    }
}
