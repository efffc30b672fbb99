using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The rewards waiting to be taken, oldest first.
    /// </summary>
    public sealed class RewardStatusResponse : Convertable<RewardStatusResponse>
    {
        [JsonProperty("rewards", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Reward> Rewards { get; set; }
    }
}
