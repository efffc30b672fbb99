using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The start of the names to look for.
    /// </summary>
    public sealed class CharacterSearchByNameRequest : Convertable<CharacterSearchByNameRequest>
    {
        [JsonProperty("pattern", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Pattern { get; set; }
    }
}
