/*
 * Reply to taking a reward, giving the reward granted and a list of reward entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class TakeRewardResponse : Convertable<TakeRewardResponse>
    {
        [JsonProperty("actualReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward ActualReward { get; set; }
        
        /// <summary>
        /// The JSON key is newRewards although the property is named Rewards; it stays null when
        /// absent.
        /// </summary>
        [JsonProperty("newRewards", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Reward> Rewards { get; set; }
    }
}
