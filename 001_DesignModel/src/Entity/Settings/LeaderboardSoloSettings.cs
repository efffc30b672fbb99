/*
 * Solo leaderboard settings: the total battles a player needs before appearing, the size of the
 * global board, and how long a cache stays valid. Each setting is mapped to a named column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    public class LeaderboardSoloSettings : SettingObject
    {
        [Column("TotalBattlesToAppearIn")]
        public int TotalBattlesToAppearIn { get; set; }

        [Column("GlobalLeaderboardCount")]
        public int GlobalLeaderboardCount { get; set; }

        [Column("CacheExpirationInterval")]
        public TimeSpan CacheExpirationInterval { get; set; }
    }
}
