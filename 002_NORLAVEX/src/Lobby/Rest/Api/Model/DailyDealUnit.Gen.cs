/*
 * Describes one offered unit within DailyDealStatus.AvailableUnits: its unit ID, its daily deal ID
 * and how many are available.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// Each field is an int, so an absent or null JSON value leaves it at 0, indistinguishable from
    /// an explicit 0.
    /// </summary>
    public class DailyDealUnit :  Convertable<DailyDealUnit>
    {
        /// <summary>
        /// ID юнита
        /// </summary>
        [JsonProperty("unitId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int UnitId { get; set; }
        
        /// <summary>
        /// ID усиления
        /// </summary>
        [JsonProperty("dailyDealId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int DailyDealId { get; set; }
        
        /// <summary>
        /// Количество
        /// </summary>
        [JsonProperty("availableAmount", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int AvailableAmount { get; set; }
    }
}
