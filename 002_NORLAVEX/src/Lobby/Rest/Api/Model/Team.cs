/*
 * Holds a squad as the server sends it. A null or absent JSON value is skipped and leaves the
 * property at its default, so Teammates can be null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A squad: its leader and every member, the leader included.
    /// </summary>
    public sealed class Team : Convertable<Team>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Names one of the entries in Teammates, since the leader is counted among the members.
        /// </summary>
        [JsonProperty("leaderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LeaderId { get; set; }

        [JsonProperty("teammates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Teammate> Teammates { get; set; }
    }
}
