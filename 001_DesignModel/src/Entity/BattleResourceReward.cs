/*
 * Per-place material data, a double chance and an int limit, tied to battle rules settings through
 * a non-nullable key.
 */
using Design.Model.Entity.Settings;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class BattleResourceReward : DbEntity
    {
        public BattleRulesSettings BattleRulesSettings { get; set; }
        public int BattleRulesSettingsId { get; set; }

        public int Place { get; set; }
        public double MaterialChance { get; set; }
        public int MaterialsLimit { get; set; }
    }
}
