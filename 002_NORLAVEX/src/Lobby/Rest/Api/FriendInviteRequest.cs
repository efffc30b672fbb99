using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The character the player invites to be friends.
    /// </summary>
    public sealed class FriendInviteRequest : Convertable<FriendInviteRequest>
    {
        [JsonProperty("characterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CharacterId { get; set; }
    }
}
