/*
 * Carries the outfit a blueprint purchase returned, read from the "outfit" key; a missing key
 * leaves Outfit null.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The outfit that was bought.
    /// </summary>
    public sealed class CraftBuyResponse : Convertable<CraftBuyResponse>
    {
        [JsonProperty("outfit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterOutfit Outfit { get; set; }
    }
}
