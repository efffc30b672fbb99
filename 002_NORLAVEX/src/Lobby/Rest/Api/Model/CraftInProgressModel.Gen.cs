/*
 * Holds one running craft, the outfit-level ID and its finish time, mapped to JSON by Newtonsoft
 * attributes.
 */
using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    
    
    /// <summary>
    /// The JSON key endStamp is bound to EndTime, so renaming the property does not change the wire
    /// name.
    /// </summary>
    public class CraftInProgressModel :  Convertable<CraftInProgressModel>
    {
        /// <summary>
        /// ID скина и уровня улучшения
        /// </summary>
        [JsonProperty("outfitLevelId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int OutfitLevelId { get; set; }
        
        /// <summary>
        /// Время окончания крафта
        /// </summary>
        [JsonProperty("endStamp", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime EndTime { get; set; }
    }
}
