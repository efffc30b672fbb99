/*
 * Tutorial settings with two optional Loot rewards, each linked through a nullable id.
 */
namespace Design.Model.Entity.Settings
{
    public class TutorialSettings : SettingObject
    {
        public Loot BattleTutorialReward { get; set; }

        public int? BattleTutorialRewardId { get; set; }

        public Loot SecondBattleReward { get; set; }

        public int? SecondBattleRewardId { get; set; }
    }
}
