/*
 * Stats of the player's last battle as the server sent them.
 */
using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// The player's last battle: kills, place, time survived and when it ended.
    /// </summary>
    public sealed class LastBattleResult : Convertable<LastBattleResult>
    {
        [JsonProperty("kills", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Kills { get; set; }

        [JsonProperty("place", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Place { get; set; }

        /// <summary>
        /// Time is a TimeSpan, which Newtonsoft reads and writes as a duration string such as
        /// "00:12:34", not as a number of seconds.
        /// </summary>
        [JsonProperty("time", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public TimeSpan Time { get; set; }

        /// <summary>
        /// CreateTime is when the battle ended; a missing key leaves the default DateTime.
        /// </summary>
        [JsonProperty("createTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CreateTime { get; set; }
    }
}
