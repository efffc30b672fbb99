using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Combines a material from its recipe; PremiumCombine pays the premium price.
    /// </summary>
    public sealed class CombineRequest : Convertable<CombineRequest>
    {
        [JsonProperty("materialId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int MaterialId { get; set; }

        [JsonProperty("premiumCombine", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool PremiumCombine { get; set; }
    }
}
