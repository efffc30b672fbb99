/*
 * Declares the quest calls that fetch status and rewards. Claims cover a single quest reward by
 * id, the daily reward or the weekly reward, and each claim yields a PlainReward.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IQuestsProxy
    {
        void GetStatus(Action<QuestsStatusResponse> success, Action<IErrorInfo> fail);
        void GetRewards(Action<QuestsRewardResponse> success, Action<IErrorInfo> fail);
        void ClaimReward(int questId, Action<PlainReward> success, Action<IErrorInfo> fail);
        void ClaimDailyReward(Action<PlainReward> success, Action<IErrorInfo> fail);
        void ClaimWeeklyReward(Action<PlainReward> success, Action<IErrorInfo> fail);
    }
}
