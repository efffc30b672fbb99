using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The outfit an instant craft gave.
    /// </summary>
    public sealed class CraftInstantResponse : Convertable<CraftInstantResponse>
    {
        [JsonProperty("outfit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterOutfit Outfit { get; set; }
    }
}
