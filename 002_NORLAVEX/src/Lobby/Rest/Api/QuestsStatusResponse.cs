/*
 * Reply describing quest progress: when the current day and week end, the character level for
 * daily and weekly quests, whether each master quest is completed and its reward taken, a weekly
 * counter, and counters for standard quests.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class QuestsStatusResponse : Convertable<QuestsStatusResponse>
    {
        /// <summary>
        /// A missing or null timestamp leaves the property at DateTime.MinValue, because the null
        /// is skipped rather than assigned.
        /// </summary>
        [JsonProperty("dayEndTimeStamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime DailyEndTimeStamp { get; set; }
        
        [JsonProperty("weekEndTimeStamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime WeeklyEndTimeStamp { get; set; }
        
        [JsonProperty("dailyCharacterLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int DailyCharacterLevel { get; set; }
        
        /// <summary>
        /// Completion and reward-taken are separate flags, so a quest can read completed while its
        /// reward is still untaken; a missing flag reads false.
        /// </summary>
        [JsonProperty("dailyMasterCompleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool DailyQuestCompleted { get; set; }
        
        [JsonProperty("dailyMasterRewardTaken", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool DailyQuestRewardTaken { get; set; }

        [JsonProperty("weeklyCharacterLevel", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int WeeklyCharacterLevel { get; set; }
        
        /// <summary>
        /// The JSON key weeklyMasterQuestCounter maps to WeeklyQuestCounter, and a missing value
        /// reads 0.
        /// </summary>
        [JsonProperty("weeklyMasterQuestCounter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int WeeklyQuestCounter { get; set; }
        
        [JsonProperty("weeklyMasterCompleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool WeeklyQuestCompleted { get; set; }
        
        [JsonProperty("weeklyMasterRewardTaken", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool WeeklyQuestRewardTaken { get; set; }
        
        /// <summary>
        /// Stays null, not empty, when the server omits the list.
        /// </summary>
        [JsonProperty("standardQuestCounters", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<QuestCounter> StandartQuests { get; set; }
    }
}
