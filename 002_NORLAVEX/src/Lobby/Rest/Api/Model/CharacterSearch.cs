/*
 * One hit of a name search, returned in CharacterSearchByNameResponse; it has the same three
 * fields and keys as CharacterInfoDto, in a type of its own.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A character found by name.
    /// </summary>
    public sealed class CharacterSearch : Convertable<CharacterSearch>
    {
        /// <summary>
        /// Id is the character id as a string.
        /// </summary>
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }
    }
}
