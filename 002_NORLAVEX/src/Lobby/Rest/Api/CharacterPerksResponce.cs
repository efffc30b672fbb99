/*
 * JSON response holding the character's perk list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The character's perks.
    /// </summary>
    public sealed class CharacterPerksResponce : Convertable<CharacterPerksResponce>
    {
        /// <summary>
        /// Left null when the response lacks the key or sends null.
        /// </summary>
        [JsonProperty("perks", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<CharacterPerk> Perks { get; set; }
    }
}
