using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Facebook user ids to look up.
    /// </summary>
    public sealed class CharactersFacebookMappingRequest : Convertable<CharactersFacebookMappingRequest>
    {
        [JsonProperty("facebookIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string[] FacebookIds { get; set; }
    }
}
