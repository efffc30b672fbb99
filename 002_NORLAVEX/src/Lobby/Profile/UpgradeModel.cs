/*
 * Pairs a design-data upgrade with the player's current level and looks up entries in the
 * upgrade's Levels list.
 */
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Entity.Modifiers;

namespace NORLAVEX.Lobby.Profile
{
    public class UpgradeModel : IUpgradeModel
    {
        public UpgradeModel(Design.Model.Entity.Upgrade upgrade, int level = 0)
        {
            Upgrade = upgrade;
            Level = level;
        }

        public Design.Model.Entity.Upgrade Upgrade { get; }

        public int Level { get; set; }

        /// <summary>
        /// Null when no entry has level Level + 1.
        /// </summary>
        public UpgradeLevel NextLevelUpgrade => Upgrade.Levels.FirstOrDefault(l => l.Level == Level + 1);

        public List<Modifier> Modifiers
        {
            get
            {
                // Level 0 reads the level-1 modifiers, so 0 maps to 1 and 3 stays 3, and the
                // result is null when no entry matches.
                var levelNumber = Level == 0 ? 1 : Level;
                return Upgrade.Levels.FirstOrDefault(l => l.Level == levelNumber)?.Modifiers;
            }
        }

        /// <summary>
        /// Gives 0 when there is no next-level entry.
        /// </summary>
        public int ResearchCost => NextLevelUpgrade?.ResearchCost ?? 0;
    }
}
