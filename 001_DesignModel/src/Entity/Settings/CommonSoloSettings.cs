/*
 * Solo mode settings: player and bot caps, a count of first dummy battles, and join, wait and
 * battle durations as TimeSpan values. It also holds map configurations in a list that starts
 * empty. Column attributes name the database columns for four of the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    public class CommonSoloSettings : SettingObject
    {
        public CommonSoloSettings()
        {
            MapConfigs = new List<MapConfig>();
        }

        public int FirstDummyBattles { get; set; }
        public int MaxPlayers { get; set; }
        [Column("MaxBots")]
        public int MaxBots { get; set; }
        [Column("JoinTime")]
        public TimeSpan JoinTime { get; set; }
        [Column("WaitTime")]
        public TimeSpan WaitTime { get; set; }
        [Column("BattleTime")]
        public TimeSpan BattleTime { get; set; }
        public List<MapConfig> MapConfigs { get; set; }
    }
}
