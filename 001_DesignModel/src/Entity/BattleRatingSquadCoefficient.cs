/*
 * Holds one coefficient Value per FriendsAmount count, tied to squad reward settings through a
 * non-nullable key.
 */
using Design.Model.Entity.Settings;
using Design.Model.Enums;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleRatingSquadCoefficient : DbEntity
    {
        public BattleRewardsSquadSettings BattleRewardsSquadSettings { get; set; }
        public int BattleRewardsSquadSettingsId { get; set; }

        public int FriendsAmount { get; set; }
        public double Value { get; set; }
    }
}
