using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The skin the player chose.
    /// </summary>
    public sealed class ChangeSkinRequest : Convertable<ChangeSkinRequest>
    {
        [JsonProperty("skinId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SkinId { get; set; }
    }
}
