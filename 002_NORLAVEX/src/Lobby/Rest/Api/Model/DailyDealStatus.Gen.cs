/*
 * Carries the daily deal state: its start time and the units on offer, read from the
 * availableUnits array.
 */
using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    
    
    /// <summary>
    /// StartStamp is read and written as an ISO 8601 string; a missing availableUnits key leaves
    /// AvailableUnits null, not empty.
    /// </summary>
    public class DailyDealStatus :  Convertable<DailyDealStatus>
    {
        /// <summary>
        /// Время запуска
        /// </summary>
        [JsonProperty("startStamp", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        public System.DateTime StartStamp { get; set; }
        
        /// <summary>
        /// Информация об офферах
        /// </summary>
        [JsonProperty("availableUnits", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public NORLAVEX.Lobby.Rest.Api.Model.DailyDealUnit[] AvailableUnits { get; set; }
    }
}
