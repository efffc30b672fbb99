/*
 * Reply to taking the daily bonus, carrying the granted reward and a daily bonus status; each
 * stays null when absent.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class TakeDailyBonusResponse : Convertable<TakeDailyBonusResponse>
    {
        [JsonProperty("actualReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward ActualReward { get; set; }

        [JsonProperty("dailyBonusStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DailyBonusStatus DailyBonusStatus { get; set; }
    }
}
