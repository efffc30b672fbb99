/*
 * Squad mode settings: the number of battles after which the mode opens, the team count and team
 * size, and a bot cap. It also holds ready, join, wait and battle durations, a minimum and maximum
 * spawn distance, and the map configurations. The map list starts empty, and Column attributes fix
 * the column names of the cap and durations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    public class CommonSquadSettings : SettingObject
    {
        public CommonSquadSettings()
        {
            MapConfigs = new List<MapConfig>();
        }

        public int OpensAfterBattles { get; set; }

        public int MaxTeams { get; set; }
        public int PlayersPerTeam { get; set; }

        [Column("MaxBots")]
        public int MaxBots { get; set; }

        [Column("ReadyTime")]
        public TimeSpan ReadyTime { get; set; }

        [Column("JoinTime")]
        public TimeSpan JoinTime { get; set; }

        [Column("WaitTime")]
        public TimeSpan WaitTime { get; set; }

        [Column("BattleTime")]
        public TimeSpan BattleTime { get; set; }

        public float SpawnDistanceMin { get; set; }
        public float SpawnDistanceMax { get; set; }

        public List<MapConfig> MapConfigs { get; set; }
    }
}
