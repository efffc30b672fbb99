/*
 * Fetches the daily bonus status and claims the bonus through the proxy, keeping the latest status
 * in DailyBonusStatus and announcing each result on the signal bus. A claimed reward is converted
 * with the design snapshot and kept in a single slot until GetDailyBonusReward hands it out and
 * empties it. Failures are only logged, so no signal fires and the previous status stays.
 */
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
    /// Asks for the daily bonus status (DailyBonusStartSignal) and takes the bonus
    /// (DailyBonusTakenSignal). The bonus taken waits in GetDailyBonusReward until it is applied.
    /// </summary>
    public sealed class DailyBonusService : IDailyBonusService
    {
        [Inject, UsedImplicitly] private readonly IDailyBonusProxy _dailyBonusProxy;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private IRewardInfo _takenReward;

        public DailyBonusStatus DailyBonusStatus { get; private set; }

        public void GetStatus()
        {
            _dailyBonusProxy.GetStatus(status =>
            {
                // A null status from the server becomes an empty one, so listeners of
                // DailyBonusStartSignal always get an object.
                DailyBonusStatus = status ?? new DailyBonusStatus();
                _signalBus.Fire(new DailyBonusStartSignal {DailyBonusStatus = DailyBonusStatus});
            }, error => LogService.Warning(this, LogType.Network, "Can't get daily bonus status (Error:{0})", error.HttpStatusCode));
        }

        public void TakeDailyBonus()
        {
            _dailyBonusProxy.TakeDailyBonus((reward, status) =>
            {
                // A claim answered without a status keeps the one from the last load.
                DailyBonusStatus = status ?? DailyBonusStatus;
                // A second claim before GetDailyBonusReward replaces the waiting reward; a null
                // reward converts from an empty PlainReward.
                _takenReward = (reward ?? new PlainReward()).ConvertReward(RewardSource.Battle, _designSnapshot);
                _signalBus.Fire(new DailyBonusTakenSignal {RewardInfo = _takenReward, DailyBonusStatus = DailyBonusStatus});
            }, error => LogService.Warning(this, LogType.Network, "Can't take daily bonus (Error:{0})", error.HttpStatusCode));
        }

        /// <summary>
        /// Hands the bonus taken out once; null when there is none.
        /// </summary>
        public IRewardInfo GetDailyBonusReward()
        {
            var reward = _takenReward;
            // Emptying the slot makes any further call return null until the next claim.
            _takenReward = null;
            return reward;
        }
    }
}
