/*
 * Declares one quest's state and display data: id, level, progress toward an amount, completion
 * and reward flags, the reward, type, target type and localization keys. Level, progress and
 * completion are get-only here, so through this interface they change only via the two
 * UpdateProgress overloads: one takes a QuestCounter and one takes explicit values.
 */
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Profile
{
    public interface IQuestInfo
    {
        int Id { get; }
        int Level { get; }
        int Progress { get; }
        int Amount { get; }
        bool Completed { get; }
        bool RewardTaken { get; set; }
        bool MasterQuest { get; set; }
        IRewardInfo Reward { get; set; }
        QuestType Type { get; set; }
        StandardQuestTargetType TargetType { get; set; }
        string HeaderKey { get; set; }
        string DescriptionKey { get; set; }
        string IconAssets { get; set; }

        void UpdateProgress(QuestCounter questCounter);
        void UpdateProgress(int level, int progress, bool completed, bool rewardTaken);
    }
}
