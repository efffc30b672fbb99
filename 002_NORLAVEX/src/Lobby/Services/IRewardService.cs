/*
 * Loads reward status, exposes current and next reward info, takes rewards, pops taken reward
 * info, and tracks watched reward ids and taken XP.
 */
using System.Collections.Generic;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Services
{
    public interface IRewardService
    {

        List<string> WatchedRewardsList { get; }
        int RewardCount { get; }

        void GetStatus();
        IRewardInfo GetRewardInfo();

        IRewardInfo GetNextRewardInfo();

        void TakeReward(IRewardInfo rewardInfo);
        IRewardInfo PopTakenRewardInfo();
        int GetTakenXp();
    }
}
