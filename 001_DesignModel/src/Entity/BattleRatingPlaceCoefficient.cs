/*
 * Maps a Place number to a coefficient Value; the nullable solo and squad keys let one row type
 * belong to either settings owner.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleRatingPlaceCoefficient : DbEntity
    {
        public BattleRewardsSoloSettings BattleRewardsSoloSettings { get; set; }
        public int? BattleRewardsSoloSettingsId { get; set; }

        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int? BattleRewardsSquadSettingsId { get; set; }

        public int Place { get; set; }
        public double Value { get; set; }
    }
}
