/*
 * Maps an UpperBracket bound to a coefficient Value; the two nullable keys let one row type be
 * attached to solo or squad reward settings.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleRatingBracketCoefficient : DbEntity
    {
        public BattleRewardsSoloSettings BattleRewardsSoloSettings { get; set; }
        public int? BattleRewardsSoloSettingsId { get; set; }

        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int? BattleRewardsSquadSettingsId { get; set; }

        public int UpperBracket { get; set; }
        public double Value { get; set; }
    }
    
}
