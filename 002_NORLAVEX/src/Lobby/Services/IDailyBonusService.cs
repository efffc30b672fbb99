/*
 * Fetches and takes the daily bonus, and exposes its DailyBonusStatus and its reward as an
 * IRewardInfo.
 */
using NORLAVEX.UI.Domain.Rewards;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Services
{
    public interface IDailyBonusService
    {
        DailyBonusStatus DailyBonusStatus { get; }
        void GetStatus();
        void TakeDailyBonus();
        IRewardInfo GetDailyBonusReward();
    }
}
