using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The characters whose short info is wanted.
    /// </summary>
    public sealed class CharactersInfoRequest : Convertable<CharactersInfoRequest>
    {
        [JsonProperty("characterIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string[] CharacterIds { get; set; }
    }
}
