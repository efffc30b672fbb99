using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Starts a timed craft of a blueprint.
    /// </summary>
    public sealed class CraftBeginRequest : Convertable<CraftBeginRequest>
    {
        [JsonProperty("blueprintId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int BlueprintId { get; set; }
    }
}
