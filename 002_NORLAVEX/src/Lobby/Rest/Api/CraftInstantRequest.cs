using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Crafts a blueprint at once for its instant price.
    /// </summary>
    public sealed class CraftInstantRequest : Convertable<CraftInstantRequest>
    {
        [JsonProperty("blueprintId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BlueprintId { get; set; }
    }
}
