using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Keeps the rewards waiting to be taken, oldest first, and the rewards taken but not yet
    /// applied to the profile. A status update fires RewardUpdatedSignal; taking a reward fires
    /// RewardUpdatedSignal for the list that remains, then RewardTakenSignal.
    /// </summary>
    public sealed class RewardService : IRewardService
    {
        [Inject, UsedImplicitly] private readonly IRewardProxy _rewardProxy;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private readonly List<KeyValuePair<Reward, IRewardInfo>> _rewards = new List<KeyValuePair<Reward, IRewardInfo>>();
        private readonly Queue<IRewardInfo> _takenRewards = new Queue<IRewardInfo>();

        public List<string> WatchedRewardsList { get; } = new List<string>();

        public int RewardCount => _rewards.Count;

        public void GetStatus()
        {
            _rewardProxy.GetRewardStatus(SetRewards,
                error => LogService.Warning(this, LogType.Network, "Can't get rewards (Error:{0})", error.HttpStatusCode));
        }

        public IRewardInfo GetRewardInfo()
        {
            return _rewards.Count > 0 ? _rewards[0].Value : null;
        }

        /// <summary>
        /// The reward queued after the one GetRewardInfo gives.
        /// </summary>
        public IRewardInfo GetNextRewardInfo()
        {
            return _rewards.Count > 1 ? _rewards[1].Value : null;
        }

        public void TakeReward(IRewardInfo rewardInfo)
        {
            var source = _rewards.FirstOrDefault(pair => pair.Value == rewardInfo).Key?.Source ?? RewardSource.Battle;
            _rewardProxy.TakeReward(rewardInfo.Id, (actualReward, rewards) =>
            {
                var takenReward = actualReward == null ? rewardInfo : actualReward.ConvertReward(source, _designSnapshot, rewardInfo.Id);
                _takenRewards.Enqueue(takenReward);
                SetRewards(rewards);
                _signalBus.Fire(new RewardTakenSignal {RewardSource = source, RewardInfo = takenReward});
            }, error => LogService.Warning(this, LogType.Network, "Can't take reward {0} (Error:{1})", rewardInfo.Id, error.HttpStatusCode));
        }

        public IRewardInfo PopTakenRewardInfo()
        {
            return _takenRewards.Count > 0 ? _takenRewards.Dequeue() : null;
        }

        /// <summary>
        /// XP of the rewards taken and not yet popped.
        /// </summary>
        public int GetTakenXp()
        {
            return _takenRewards.SelectMany(reward => reward.RewardItems).OfType<XpRewardItem>().Sum(item => item.Amount);
        }

        private void SetRewards(List<Reward> rewards)
        {
            _rewards.Clear();
            foreach (var reward in rewards)
            {
                var rewardInfo = (reward.PlainReward ?? new PlainReward()).ConvertReward(reward.Source, _designSnapshot, reward.Id, reward.Level);
                _rewards.Add(new KeyValuePair<Reward, IRewardInfo>(reward, rewardInfo));
            }

            _signalBus.Fire<RewardUpdatedSignal>();
        }
    }
}
