/*
 * Reply listing quest rewards: one plain reward each for the daily and weekly master quests, plus
 * a list of rewards for standard quests.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class QuestsRewardResponse : Convertable<QuestsRewardResponse>
    {
        /// <summary>
        /// The JSON keys say master reward while the properties say quest reward, so renaming a
        /// property leaves the wire key unchanged.
        /// </summary>
        [JsonProperty("dailyMasterReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward DailyQuestReward { get; set; }
        
        [JsonProperty("weeklyMasterReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward WeeklyQuestReward { get; set; }
        
        [JsonProperty("standardQuestRewards", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<QuestReward> StandartQuestsRewards { get; set; }
    }
}
