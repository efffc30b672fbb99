using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// An amount of one booster at one quality (the quality's order).
    /// </summary>
    public sealed class Booster : Convertable<Booster>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("quality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Quality { get; set; }

        [JsonProperty("amount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Amount { get; set; }
    }
}
