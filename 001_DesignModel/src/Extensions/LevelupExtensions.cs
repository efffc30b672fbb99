/*
 * XP lookups over an unordered Levelup list, treating each entry's AccumulativeXp as the start of
 * its level.
 */
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;

namespace Design.Model.Extensions
{
    public static class LevelupExtensions
    {
        public static Levelup GetLevelupByXp(this List<Levelup> levelups, int xp)
        {
            // Highest threshold not above xp wins, e.g. thresholds 0, 100, 250 with xp 120 give
            // the 100 entry; if none qualifies, the level 1 entry, or null.
            return levelups.OrderByDescending(x => x.AccumulativeXp).FirstOrDefault(x => x.AccumulativeXp <= xp) ?? levelups.FirstOrDefault(x => x.Level == 1);
        }

        public static bool TryGetXpBoundsForLevel(this List<Levelup> levelups, int level, out int minXp, out int maxXp)
        {
            var currentLevelup = levelups.FirstOrDefault(x => x.Level == level);
            if (currentLevelup == null)
            {
                minXp = 0;
                maxXp = 0;
                return false;
            }
            
            minXp = currentLevelup.AccumulativeXp;
            var nextLevelup = levelups.FirstOrDefault(x => x.Level == level + 1);
            // For the top level, with no next entry, maxXp equals minXp.
            maxXp = nextLevelup?.AccumulativeXp ?? minXp;
            return true;
        }
    }
}
