using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A number the server keeps for this client under a key; 0 when none is kept.
    /// </summary>
    public sealed class CacheFloatResponse : Convertable<CacheFloatResponse>
    {
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public float Value { get; set; }
    }
}
