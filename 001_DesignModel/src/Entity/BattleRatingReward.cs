/*
 * Rating Value keyed by DeathOrder, tied only to squad reward settings through a non-nullable key.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleRatingReward : DbEntity
    {
        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int BattleRewardsSquadSettingsId { get; set; }

        public int DeathOrder { get; set; }
        public double Value { get; set; }
    }
}
