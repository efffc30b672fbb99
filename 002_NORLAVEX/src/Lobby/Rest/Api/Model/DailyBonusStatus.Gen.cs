using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    
    
    /// <summary>
    /// CurrentScenario binds to the JSON key currentStep. Per the server note, the reward is
    /// generated server-side, so this value is only for client checks. A missing field reads as 0.
    /// </summary>
    public sealed class DailyBonusStatus :  Convertable<DailyBonusStatus>
    {
        /// <summary>
        /// Метка времени последнего обновления ежедневного бонуса
        /// </summary>
        [JsonProperty("startStamp", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime StartStamp { get; set; }
        
        /// <summary>
        /// Currently opened scenario - use it only for checks! Currents reward will be generated with it from server.
        /// </summary>
        [JsonProperty("currentStep", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int CurrentScenario { get; set; }
    }
}
