/*
 * Smallest character summary, with only id, name and level, as used by the info lookup and by
 * friend suggestions.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A character's id, name and level.
    /// </summary>
    public sealed class CharacterInfoDto : Convertable<CharacterInfoDto>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Level is an int, so a missing "level" key reads as 0 rather than null.
        /// </summary>
        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }
    }
}
