using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The received invite the player accepts.
    /// </summary>
    public sealed class FriendInviteAcceptRequest : Convertable<FriendInviteAcceptRequest>
    {
        [JsonProperty("inviteId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InviteId { get; set; }
    }
}
