using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The material and amount a daily deal purchase gave.
    /// </summary>
    public sealed class DailyDealPurchaseResponse : Convertable<DailyDealPurchaseResponse>
    {
        [JsonProperty("material", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Material Material { get; set; }
    }
}
