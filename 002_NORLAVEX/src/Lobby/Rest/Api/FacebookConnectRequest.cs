using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Links a Facebook login to the account; Override moves a login linked to another account
    /// onto this one.
    /// </summary>
    public sealed class FacebookConnectRequest : Convertable<FacebookConnectRequest>
    {
        [JsonProperty("socialAuthenticate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public SocialAuthenticate SocialAuthenticate { get; set; }

        [JsonProperty("override", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool Override { get; set; }
    }

    /// <summary>
    /// A social network login: its user id and access token.
    /// </summary>
    public sealed class SocialAuthenticate : Convertable<SocialAuthenticate>
    {
        [JsonProperty("userId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        [JsonProperty("token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Token { get; set; }

        [JsonProperty("type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthenticationType Type { get; set; }
    }
}
