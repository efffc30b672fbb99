/*
 * JSON response holding the character's outfit list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The outfits the character owns.
    /// </summary>
    public sealed class CharacterOutfitsResponce : Convertable<CharacterOutfitsResponce>
    {
        /// <summary>
        /// Left null when the response lacks the key or sends null.
        /// </summary>
        [JsonProperty("outfits", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<CharacterOutfit> Outfits { get; set; }
    }
}
