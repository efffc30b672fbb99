using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The received invite the player turns down.
    /// </summary>
    public sealed class FriendInviteRejectRequest : Convertable<FriendInviteRejectRequest>
    {
        [JsonProperty("inviteId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InviteId { get; set; }
    }
}
