using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Short info of the characters asked for; ids the server does not know are left out.
    /// </summary>
    public sealed class CharactersInfoResponse : Convertable<CharactersInfoResponse>
    {
        [JsonProperty("characters", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterInfoDto[] Characters { get; set; }
    }
}
