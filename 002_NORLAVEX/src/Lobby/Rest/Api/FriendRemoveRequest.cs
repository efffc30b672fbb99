using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The friend the player removes.
    /// </summary>
    public sealed class FriendRemoveRequest : Convertable<FriendRemoveRequest>
    {
        [JsonProperty("friendId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FriendId { get; set; }
    }
}
