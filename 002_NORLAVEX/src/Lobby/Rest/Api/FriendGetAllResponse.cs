/*
 * Holds the player's friends as an array under the "friends" key; if the key is missing, Friends
 * is null, not empty.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The player's friends.
    /// </summary>
    public sealed class FriendGetAllResponse : Convertable<FriendGetAllResponse>
    {
        [JsonProperty("friends", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Friend[] Friends { get; set; }
    }
}
