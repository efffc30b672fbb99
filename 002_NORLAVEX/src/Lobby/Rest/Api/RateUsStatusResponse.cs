using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Whether the player already rated the game on the platform.
    /// </summary>
    public sealed class RateUsStatusResponse : Convertable<RateUsStatusResponse>
    {
        [JsonProperty("rated", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool Rated { get; set; }
    }
}
