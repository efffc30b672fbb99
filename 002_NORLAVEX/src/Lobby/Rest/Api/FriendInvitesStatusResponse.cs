using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The friend invites the player sent or received that are still open.
    /// </summary>
    public sealed class FriendInvitesStatusResponse : Convertable<FriendInvitesStatusResponse>
    {
        [JsonProperty("invites", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public FriendInvite[] Invites { get; set; }
    }
}
