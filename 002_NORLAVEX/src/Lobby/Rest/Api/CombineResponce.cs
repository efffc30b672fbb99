using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The material made and the amount made.
    /// </summary>
    public sealed class CombineResponce : Convertable<CombineResponce>
    {
        [JsonProperty("combinedMaterial", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Material CombinedMaterial { get; set; }
    }
}
