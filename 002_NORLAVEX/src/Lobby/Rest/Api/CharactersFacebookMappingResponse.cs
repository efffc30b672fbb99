using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Facebook user id to character id, for the ids linked to a character.
    /// </summary>
    public sealed class CharactersFacebookMappingResponse : Convertable<CharactersFacebookMappingResponse>
    {
        [JsonProperty("mapping", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, string> Mapping { get; set; }
    }
}
