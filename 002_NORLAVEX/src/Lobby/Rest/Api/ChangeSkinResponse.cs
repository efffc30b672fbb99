using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The skin as the server stored it.
    /// </summary>
    public sealed class ChangeSkinResponse : Convertable<ChangeSkinResponse>
    {
        [JsonProperty("skinId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SkinId { get; set; }
    }
}
