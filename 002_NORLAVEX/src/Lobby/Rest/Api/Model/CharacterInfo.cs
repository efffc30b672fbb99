using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// Public info of one character.
    /// </summary>
    public sealed class CharacterInfo : Convertable<CharacterInfo>
    {
        [JsonProperty("character", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterLight Character { get; set; }
    }
}
