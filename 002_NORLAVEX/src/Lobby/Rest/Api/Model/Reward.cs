using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A reward waiting to be taken: where it came from, the level it is for (level-up rewards) and
    /// what it holds.
    /// </summary>
    public sealed class Reward : Convertable<Reward>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("source", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public RewardSource Source { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        [JsonProperty("reward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward PlainReward { get; set; }
    }
}
