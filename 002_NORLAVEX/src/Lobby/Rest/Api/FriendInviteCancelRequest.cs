using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The sent invite the player takes back.
    /// </summary>
    public sealed class FriendInviteCancelRequest : Convertable<FriendInviteCancelRequest>
    {
        [JsonProperty("inviteId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InviteId { get; set; }
    }
}
