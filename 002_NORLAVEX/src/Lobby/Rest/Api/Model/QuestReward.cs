using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// What one standard quest gives when its reward is claimed.
    /// </summary>
    public sealed class QuestReward : Convertable<QuestReward>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("reward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward Reward { get; set; }
    }
}
