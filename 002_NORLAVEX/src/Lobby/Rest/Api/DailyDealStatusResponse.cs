/*
 * Holds today's daily deals, read from the "status" key; without that key, Status stays null.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// Today's daily deals.
    /// </summary>
    public sealed class DailyDealStatusResponse : Convertable<DailyDealStatusResponse>
    {
        [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DailyDealStatus Status { get; set; }
    }
}
