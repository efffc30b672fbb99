using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    
    
    /// <summary>
    /// Every DateTime here is a non-nullable struct, so a field missing from the JSON leaves
    /// DateTime.MinValue rather than null; the null-ignore setting has no effect on these
    /// properties. Unlike the other models, this one's type argument is Character, not the class
    /// itself.
    /// </summary>
    public sealed class CharacterMetaModel :  Convertable<Character>
    {
        /// <summary>
        /// Дата создания персонажа в БД
        /// </summary>
        [JsonProperty("registrationDate", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime RegistrationDate { get; set; }
        
        /// <summary>
        /// Последний логин персонажа в игру
        /// </summary>
        [JsonProperty("prevLoginTime", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime PrevLoginTime { get; set; }
        
        /// <summary>
        /// Предыдущий логин персонажа в игру
        /// </summary>
        [JsonProperty("beforePrevLoginTime", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.DateTime BeforePrevLoginTime { get; set; }
        
        /// <summary>
        /// IP адрес персонажа во время предыдущего логина
        /// </summary>
        [JsonProperty("prevLoginIP", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string PrevLoginIp { get; set; }
    }
}
