/*
 * One level band of a reward: it links back to its Reward through the required RewardId and
 * optionally to a Loot through the nullable LootId.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class RewardLevel : DesignEntity
    {
        public Reward Reward { get; set; }
        public int RewardId { get; set; }
        public int LevelMin { get; set; }
        public int LevelMax { get; set; }
        public Loot Loot { get; set; }
        public int? LootId { get; set; }
    }
}
