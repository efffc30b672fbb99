using System;
using Newtonsoft.Json;
using Design.Model;
using Design.Model.Enums;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// The room id binds to the JSON key "id". PlayersNumber includes spectators, so it can exceed
    /// the number of fighters. TimeLeft is a TimeSpan parsed by Newtonsoft from its string form
    /// (for example "00:05:30" is 5 min 30 s). Mode and RoomStatus are enums, so an unknown value
    /// from the server fails deserialization. Connecting needs both InstanceHost and InstancePort;
    /// a missing port reads as 0.
    /// </summary>
    public sealed class TorderiaRoom :  Convertable<TorderiaRoom>
    {
        /// <summary>
        /// ID комнаты
        /// </summary>
        [JsonProperty("id", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string RoomId { get; set; }
        
        /// <summary>
        /// Текущий статус комнаты
        /// </summary>
        [JsonProperty("status", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public NORLAVEX.Lobby.Rest.Api.Model.TorderiaRoomStatus RoomStatus { get; set; }
        
        /// <summary>
        /// Адрес игровой инстанции
        /// </summary>
        [JsonProperty("instanceHost", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public string InstanceHost { get; set; }
        
        /// <summary>
        /// Порт игровой инстанции
        /// </summary>
        [JsonProperty("instancePort", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int InstancePort { get; set; }
        
        /// <summary>
        /// ID карты, на которой проходит игра
        /// </summary>
        [JsonProperty("mapId", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int MapId { get; set; }
        
        /// <summary>
        /// Количество игроков в комнате (вместе со спектаторами)
        /// </summary>
        [JsonProperty("playersNumber", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int PlayersNumber { get; set; }
        
        /// <summary>
        /// Время до конца боя
        /// </summary>
        [JsonProperty("timeLeft", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.TimeSpan TimeLeft { get; set; }
        
        /// <summary>
        /// Режим игры
        /// </summary>
        [JsonProperty("mode", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public Design.Model.Enums.GameMode Mode { get; set; }
    }
}
