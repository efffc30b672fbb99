/*
 * Registration request carrying an optional referral tag; when ReferralTag is null, the key is
 * left out of the JSON.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class RegistrationRequest : Convertable<RegistrationRequest>
    {
        [JsonProperty("referralTag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ReferralTag { get; set; }
    }
}
