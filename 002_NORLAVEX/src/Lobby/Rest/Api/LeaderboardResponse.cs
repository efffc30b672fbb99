using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The top of the global leaderboard, then the player's own entry.
    /// </summary>
    public sealed class LeaderboardResponse : Convertable<LeaderboardResponse>
    {
        [JsonProperty("items", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<LeaderboardItemModel> Items { get; set; }
    }
}
