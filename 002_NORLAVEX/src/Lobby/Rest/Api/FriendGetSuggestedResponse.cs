/*
 * Holds the friends the server suggests under "suggestedFriends", each as a CharacterInfoDto with
 * only id, name and level, so no status as in Friend.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Characters the server suggests as friends.
    /// </summary>
    public sealed class FriendGetSuggestedResponse : Convertable<FriendGetSuggestedResponse>
    {
        [JsonProperty("suggestedFriends", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CharacterInfoDto[] SuggestedFriends { get; set; }
    }
}
