using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The room the player was put in.
    /// </summary>
    public sealed class TorderiaEnterResponse : Convertable<TorderiaEnterResponse>
    {
        [JsonProperty("room", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public TorderiaRoom Room { get; set; }
    }
}
