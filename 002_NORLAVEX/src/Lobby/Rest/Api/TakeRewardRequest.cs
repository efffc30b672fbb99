/*
 * Request naming, by string id, the reward to take; a null id is left out of the JSON.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class TakeRewardRequest : Convertable<TakeRewardRequest>
    {
        [JsonProperty("rewardId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RewardId { get; set; }
    }
}
