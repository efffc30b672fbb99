/*
 * Sends a bundle purchase to the server with its store receipt and the price paid, given as an
 * amount and a currency.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class HardCurrencyPurchaseRequest : Convertable<HardCurrencyPurchaseRequest>
    {
        [JsonProperty("bundleId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BundleId { get; set; }

        /// <summary>
        /// A null Receipt or OriginalCurrency is dropped from the JSON, but the null rule can never
        /// drop BundleId or OriginalAmount, because they are value types.
        /// </summary>
        [JsonProperty("receipt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Receipt { get; set; }
        
        [JsonProperty("originalAmount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double OriginalAmount { get; set; }
        
        [JsonProperty("originalCurrency", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OriginalCurrency { get; set; }
    }
}
