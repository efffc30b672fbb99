using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A whole number the server keeps for this client under a key; 0 when none is kept.
    /// </summary>
    public sealed class CacheIntResponse : Convertable<CacheIntResponse>
    {
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Value { get; set; }
    }
}
