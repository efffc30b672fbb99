/*
 * Wraps the daily bonus status the server returns under the "dailyBonusStatus" key.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class DailyBonusStatusResponse : Convertable<DailyBonusStatusResponse>
    {
        /// <summary>
        /// A missing key leaves it null.
        /// </summary>
        [JsonProperty("dailyBonusStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DailyBonusStatus DailyBonusStatus { get; set; }
    }
}
