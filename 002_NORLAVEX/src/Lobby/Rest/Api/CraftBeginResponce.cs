using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// When the craft just begun ends.
    /// </summary>
    public sealed class CraftBeginResponce : Convertable<CraftBeginResponce>
    {
        [JsonProperty("endStamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime EndStamp { get; set; }
    }
}
