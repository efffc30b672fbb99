/*
 * Identifies a character by ID and nickname for JSON exchange, under the keys characterId and
 * characterName.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A null field is omitted on serialization, and an absent key leaves it null.
    /// </summary>
    public class TorderiaCharacter :  Convertable<TorderiaCharacter>
    {
        /// <summary>
        /// ID
        /// </summary>
        [JsonProperty("characterId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string CharacterId { get; set; }
        
        /// <summary>
        /// Ник
        /// </summary>
        [JsonProperty("characterName", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string CharacterName { get; set; }
    }
}
