/*
 * Request naming the outfit to undress by its integer id, sent under the key outfitId.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class OutfitUndressRequest : Convertable<OutfitUndressRequest>
    {
        [JsonProperty("outfitId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int OutfitId { get; set; }
    }
}
