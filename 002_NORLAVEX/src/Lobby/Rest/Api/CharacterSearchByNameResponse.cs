using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The characters whose names match the pattern.
    /// </summary>
    public sealed class CharacterSearchByNameResponse : Convertable<CharacterSearchByNameResponse>
    {
        [JsonProperty("characters", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterSearch[] Characters { get; set; }
    }
}
