/*
 * Request buying a special offer by string id, carrying the store receipt and the price paid as an
 * amount and a currency.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class SpecialOfferPurchaseRequest : Convertable<SpecialOfferPurchaseRequest>
    {
        [JsonProperty("offerId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OfferId { get; set; }

        /// <summary>
        /// A null Receipt or OriginalCurrency is omitted from the JSON; OriginalAmount is a double
        /// and never null, so the null rule never omits it.
        /// </summary>
        [JsonProperty("receipt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Receipt { get; set; }
        
        [JsonProperty("originalAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double OriginalAmount { get; set; }
        
        [JsonProperty("originalCurrency", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OriginalCurrency { get; set; }
    }
}
