using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// The property name СharacterId starts with a Cyrillic С, so code typing a Latin CharacterId
    /// will not find it; binding still works because the JSON key is given explicitly. Rating is
    /// double here but int in CharacterStatistics. Field order differs from that class (maxKills
    /// comes last), which matters only to readers, since Newtonsoft matches by key. SurvivalTime is
    /// an hh:mm:ss string. Missing numbers read as 0.
    /// </summary>
    public class LeaderboardItemModel :  Convertable<LeaderboardItemModel>
    {
        /// <summary>
        /// ID персонажа
        /// </summary>
        [JsonProperty("characterId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string СharacterId { get; set; }
        
        /// <summary>
        /// Имя персонажа
        /// </summary>
        [JsonProperty("name", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        /// <summary>
        /// Уровень персонажа
        /// </summary>
        [JsonProperty("level", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Level { get; set; }
        
        /// <summary>
        /// Рейтинг персонажа
        /// </summary>
        [JsonProperty("rating", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public double Rating { get; set; }
        
        /// <summary>
        /// Количчество проведенных битв
        /// </summary>
        [JsonProperty("totalBattles", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int TotalBattles { get; set; }
        
        /// <summary>
        /// Количество побед
        /// </summary>
        [JsonProperty("totalWins", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int TotalWins { get; set; }
        
        /// <summary>
        /// Количество битв в топ5
        /// </summary>
        [JsonProperty("top5Battles", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Top5Battles { get; set; }
        
        /// <summary>
        /// Количество совершенных убийств
        /// </summary>
        [JsonProperty("totalKills", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int TotalKills { get; set; }
        
        /// <summary>
        /// Количество нанесенного урона
        /// </summary>
        [JsonProperty("totalDamage", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int TotalDamage { get; set; }
        
        /// <summary>
        /// Максимальный урон за бой
        /// </summary>
        [JsonProperty("maxDamage", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int MaxDamage { get; set; }
        
        /// <summary>
        /// Максимальное время бе (чч:мм:сс)
        /// </summary>
        [JsonProperty("survivalTime", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string SurvivalTime { get; set; }
        
        /// <summary>
        /// Место в общем рейтинге лидеров
        /// </summary>
        [JsonProperty("rank", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Rank { get; set; }
        
        /// <summary>
        /// Максимальное количество убийств за бой
        /// </summary>
        [JsonProperty("maxKills", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int MaxKills { get; set; }
    }
}
