using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// A pin code for moving this account to another device, and how long it stays valid.
    /// </summary>
    public sealed class InitiatePincodeResponse : Convertable<InitiatePincodeResponse>
    {
        [JsonProperty("pincode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Pincode { get; set; }

        [JsonProperty("timeToFinish", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public TimeSpan TimeToFinish { get; set; }
    }
}
