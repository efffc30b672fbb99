/*
 * JSON body for a booster purchase, with the four fields under camel-case keys.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Buys an amount of a booster at a quality, paid in the given currency.
    /// </summary>
    public sealed class BoosterPurchaseRequest : Convertable<BoosterPurchaseRequest>
    {
        [JsonProperty("boosterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BoosterId { get; set; }

        [JsonProperty("quality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Quality { get; set; }

        [JsonProperty("currency", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Currency Currency { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore has no effect on non-nullable int members, so an amount or
        /// quality of 0 is still written.
        /// </summary>
        [JsonProperty("amount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Amount { get; set; }
    }
}
