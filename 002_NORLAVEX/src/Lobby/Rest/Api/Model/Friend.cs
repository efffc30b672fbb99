/*
 * One friend from FriendGetAllResponse, with id, name, level and current status.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A friend of the player and what the friend is doing now.
    /// </summary>
    public sealed class Friend : Convertable<Friend>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        /// <summary>
        /// StringEnumConverter makes the status travel as the enum member's name rather than its
        /// number; a name that matches no member makes deserialisation fail.
        /// </summary>
        [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public FriendStatus Status { get; set; }
    }
}
