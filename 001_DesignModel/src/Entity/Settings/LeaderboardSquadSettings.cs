/*
 * The squad counterpart of the solo leaderboard settings, with the same three values mapped to the
 * same column names. Those values are battles needed to appear, global board size and cache
 * expiration interval.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    public class LeaderboardSquadSettings : SettingObject
    {
        [Column("TotalBattlesToAppearIn")]
        public int TotalBattlesToAppearIn { get; set; }

        [Column("GlobalLeaderboardCount")]
        public int GlobalLeaderboardCount { get; set; }

        [Column("CacheExpirationInterval")]
        public TimeSpan CacheExpirationInterval { get; set; }
    }
}
