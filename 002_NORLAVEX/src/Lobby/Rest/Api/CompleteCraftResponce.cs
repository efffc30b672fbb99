using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The outfit a finished (or force-finished) craft gave.
    /// </summary>
    public sealed class CompleteCraftResponce : Convertable<CompleteCraftResponce>
    {
        [JsonProperty("outfit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterOutfit Outfit { get; set; }
    }
}
