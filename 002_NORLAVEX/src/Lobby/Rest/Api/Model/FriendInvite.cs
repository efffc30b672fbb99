/*
 * Maps one friend invite to and from its JSON form, with each property bound to a camelCase key by
 * Json.NET attributes.
 */
using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// An open friend invite: who sent it, to whom, and until when it stands.
    /// </summary>
    public sealed class FriendInvite : Convertable<FriendInvite>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("senderId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SenderId { get; set; }

        [JsonProperty("recipientId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientId { get; set; }

        /// <summary>
        /// A null or absent deadline in the JSON is skipped, so Deadline keeps the DateTime
        /// default, its minimum value.
        /// </summary>
        [JsonProperty("deadline", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime Deadline { get; set; }
    }
}
