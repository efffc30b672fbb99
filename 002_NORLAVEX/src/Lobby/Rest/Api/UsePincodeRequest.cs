using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The pin code shown on the other device.
    /// </summary>
    public sealed class UsePincodeRequest : Convertable<UsePincodeRequest>
    {
        [JsonProperty("code", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
