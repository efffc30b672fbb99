/*
 * Soft currency coefficient keyed by Level; the two nullable keys let the same row type attach to
 * solo or squad reward settings.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleSoftCurrencyLevelCoefficient : DbEntity
    {
        public BattleRewardsSoloSettings BattleRewardsSoloSettings { get; set; }
        public int? BattleRewardsSoloSettingsId { get; set; }

        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int? BattleRewardsSquadSettingsId { get; set; }

        public int Level { get; set; }
        public double Value { get; set; }
    }
}
