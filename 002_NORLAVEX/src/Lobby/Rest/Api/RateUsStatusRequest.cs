/*
 * Request telling the server the client platform for the rate-us status.
 */
using Design.Model.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class RateUsStatusRequest : Convertable<RateUsStatusRequest>
    {
        [JsonProperty("platform", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Platform Platform { get; set; }
    }
}
