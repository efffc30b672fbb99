using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// An invitation into a team, valid until Deadline. Character is the other player: the one
    /// invited for a sent invitation, the one inviting for a received one.
    /// </summary>
    public sealed class TeamInvite : Convertable<TeamInvite>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("teamId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string TeamId { get; set; }

        [JsonProperty("character", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Teammate Character { get; set; }

        [JsonProperty("deadline", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime Deadline { get; set; }
    }
}
