using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Buys one unit of a daily deal.
    /// </summary>
    public sealed class DailyDealPurchaseRequest : Convertable<DailyDealPurchaseRequest>
    {
        [JsonProperty("unitId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int UnitId { get; set; }
    }
}
