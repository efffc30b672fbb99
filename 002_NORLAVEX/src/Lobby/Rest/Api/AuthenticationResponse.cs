using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A session: the access token for the REST calls, and what the server knows of the player.
    /// </summary>
    public sealed class AuthenticationResponse : Convertable<AuthenticationResponse>
    {
        [JsonProperty("accessToken", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccessToken { get; set; }

        /// <summary>
        /// Empty when no Facebook account is linked.
        /// </summary>
        [JsonProperty("facebookId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string FacebookId { get; set; }

        [JsonProperty("countryCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CountryCode { get; set; }

        /// <summary>
        /// The address the server saw the request come from.
        /// </summary>
        [JsonProperty("realAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RealAddress { get; set; }
    }
}
