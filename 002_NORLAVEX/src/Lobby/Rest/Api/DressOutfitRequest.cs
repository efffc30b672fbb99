using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The owned outfit to put on.
    /// </summary>
    public sealed class DressOutfitRequest : Convertable<DressOutfitRequest>
    {
        [JsonProperty("outfitId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int OutfitId { get; set; }
    }
}
