using System.Collections.Generic;

namespace NORLAVEX.UI.Domain.Rewards
{
    /// <summary>
    /// A reward for a battle, a mail attachment, a purchase or a quest.
    /// </summary>
    public class RewardInfo : IRewardInfo
    {
        public RewardInfo(string id, List<RewardItem> rewardItems)
        {
            Id = id;
            RewardItems = rewardItems;
        }

        public string Id { get; }

        public List<RewardItem> RewardItems { get; }
    }

    /// <summary>
    /// The reward for reaching Level.
    /// </summary>
    public sealed class LevelupRewardInfo : RewardInfo
    {
        public LevelupRewardInfo(string id, List<RewardItem> rewardItems, int level) : base(id, rewardItems)
        {
            Level = level;
        }

        public int Level { get; }
    }

    /// <summary>
    /// The reward for the first tutorial battle.
    /// </summary>
    public sealed class FirstBattleTutorialRewardInfo : RewardInfo
    {
        public FirstBattleTutorialRewardInfo(string id, List<RewardItem> rewardItems) : base(id, rewardItems)
        {
        }
    }

    /// <summary>
    /// The reward for the second tutorial battle; the lobby shows no reward screen for it.
    /// </summary>
    public sealed class SecondBattleTutorialRewardInfo : RewardInfo
    {
        public SecondBattleTutorialRewardInfo(string id, List<RewardItem> rewardItems) : base(id, rewardItems)
        {
        }
    }
}
