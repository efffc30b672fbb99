using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// How the link went; for a login used by another account, that account's credentials, so the
    /// player may switch to it.
    /// </summary>
    public sealed class FacebookConnectResponse : Convertable<FacebookConnectResponse>
    {
        [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public SocialAuthenticationStatus Status { get; set; }

        [JsonProperty("accountId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }

        [JsonProperty("characterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CharacterId { get; set; }

        [JsonProperty("secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Secret { get; set; }
    }
}
