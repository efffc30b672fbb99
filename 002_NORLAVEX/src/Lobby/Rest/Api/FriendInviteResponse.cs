/*
 * Holds the invite the server created, under the "invite" key; a missing key leaves Invite null.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The invite the server created.
    /// </summary>
    public sealed class FriendInviteResponse : Convertable<FriendInviteResponse>
    {
        [JsonProperty("invite", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public FriendInvite Invite { get; set; }
    }
}
