using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Buys the outfit of a blueprint that needs no materials.
    /// </summary>
    public sealed class CraftBuyRequest : Convertable<CraftBuyRequest>
    {
        [JsonProperty("blueprintId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BlueprintId { get; set; }
    }
}
