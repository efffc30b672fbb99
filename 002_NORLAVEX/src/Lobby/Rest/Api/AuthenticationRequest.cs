using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Sign-in with the stored account id and secret; the advertising id names the device.
    /// </summary>
    public sealed class AuthenticationRequest : Convertable<AuthenticationRequest>
    {
        [JsonProperty("accountId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }

        [JsonProperty("secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Secret { get; set; }

        [JsonProperty("advertisingId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AdvertisingId { get; set; }
    }
}
