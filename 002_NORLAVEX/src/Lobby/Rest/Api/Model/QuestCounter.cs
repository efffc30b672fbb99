using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// The player's progress on one standard quest: its level, counter, and whether it is done and its
    /// reward taken.
    /// </summary>
    public sealed class QuestCounter : Convertable<QuestCounter>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        [JsonProperty("counter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Counter { get; set; }

        [JsonProperty("completed", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool Completed { get; set; }

        [JsonProperty("rewardTaken", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool RewardTaken { get; set; }
    }
}
