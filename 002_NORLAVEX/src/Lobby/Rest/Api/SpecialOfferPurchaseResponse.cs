/*
 * Reply to a special offer purchase: a flag saying whether the reward went to the mailbox, and the
 * reward itself.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class SpecialOfferPurchaseResponse : Convertable<SpecialOfferPurchaseResponse>
    {
        /// <summary>
        /// Reads false when the key is missing.
        /// </summary>
        [JsonProperty("sentToMail", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool SentToMail { get; set; }
        
        [JsonProperty("actualReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward ActualReward { get; set; }
    }
}
