/*
 * Soft currency coefficient keyed by Place, shaped like the level variant, with nullable solo and
 * squad settings keys so one type serves both.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleSoftCurrencyPlaceCoefficient : DbEntity
    {
        public BattleRewardsSoloSettings BattleRewardsSoloSettings { get; set; }
        public int? BattleRewardsSoloSettingsId { get; set; }

        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int? BattleRewardsSquadSettingsId { get; set; }

        public int Place { get; set; }
        public double Value { get; set; }
    }
}
