/*
 * Quest state keyed by Id. Presentation fields (texts, icon, reward, type) are set freely, while
 * Level, Progress and Completed change only through UpdateProgress.
 */
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Profile
{
    public class QuestInfo : IQuestInfo
    {
        public QuestInfo(int id)
        {
            Id = id;
        }
        
        public int Id { get; }

        public int Level { get; private set; }
        
        public int Progress { get; private set; }
        
        /// <summary>
        /// Amount has a public setter, unlike Progress, so it is set apart from UpdateProgress.
        /// </summary>
        public int Amount { get; set; }
        
        public bool Completed { get; private set; }
        
        public bool RewardTaken { get; set; }
        
        public bool MasterQuest { get; set; }

        public IRewardInfo Reward { get; set; }
        
        public QuestType Type { get; set; }
        
        public Design.Model.Enums.StandardQuestTargetType TargetType { get; set; }
        
        public string HeaderKey { get; set; }
        
        public string DescriptionKey{ get; set; }

        public string IconAssets { get; set; }
        
        /// <summary>
        /// Copies a server quest counter into the four progress fields, with the counter's Counter
        /// value becoming Progress.
        /// </summary>
        public void UpdateProgress(Rest.Api.Model.QuestCounter questCounter)
        {
            Level = questCounter.Level;
            Progress = questCounter.Counter;
            Completed = questCounter.Completed;
            RewardTaken = questCounter.RewardTaken;
        }
        
        /// <summary>
        /// Performs the same update from separate values, for callers without a QuestCounter; both
        /// overloads overwrite RewardTaken.
        /// </summary>
        public void UpdateProgress(int level, int progress, bool completed, bool rewardTaken)
        {
            Level = level;
            Progress = progress;
            Completed = completed;
            RewardTaken = rewardTaken;
        }
    }
}
