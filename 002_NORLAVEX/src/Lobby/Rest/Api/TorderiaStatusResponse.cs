using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The room of the player's current battle; null when the player is in none.
    /// </summary>
    public sealed class TorderiaStatusResponse : Convertable<TorderiaStatusResponse>
    {
        [JsonProperty("room", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public TorderiaRoom Room { get; set; }
    }
}
