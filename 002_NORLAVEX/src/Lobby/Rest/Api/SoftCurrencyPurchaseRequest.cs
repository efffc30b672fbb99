/*
 * Request buying a bundle by integer id, with no receipt, unlike the hard-currency purchase
 * request.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class SoftCurrencyPurchaseRequest : Convertable<SoftCurrencyPurchaseRequest>
    {
        [JsonProperty("bundleId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BundleId { get; set; }
    }
}
