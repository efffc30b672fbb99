/*
 * Reply to using a pin code: the account id, secret and character id that the device then signs in
 * with, the same three values a registration gives.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The credentials of the account the pin code links to.
    /// </summary>
    public sealed class UsePincodeResponse : Convertable<UsePincodeResponse>
    {
        [JsonProperty("accountId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }

        [JsonProperty("secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Secret { get; set; }

        [JsonProperty("characterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CharacterId { get; set; }
    }
}
