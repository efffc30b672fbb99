using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A new account: its ids and the secret the device signs in with from then on.
    /// </summary>
    public sealed class RegistrationResponse : Convertable<RegistrationResponse>
    {
        [JsonProperty("accountId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }

        [JsonProperty("characterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CharacterId { get; set; }

        [JsonProperty("secret", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Secret { get; set; }
    }
}
