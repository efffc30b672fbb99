using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The character's upgrades; one not listed is at level 0.
    /// </summary>
    public sealed class UpgradesResponse : Convertable<UpgradesResponse>
    {
        [JsonProperty("upgrades", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<CharacterUpgrade> Upgrades { get; set; }
    }
}
