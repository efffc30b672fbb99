/*
 * Queries and claims the daily bonus. GetStatus unwraps the status from its response.
 * TakeDailyBonus posts an empty body and returns both the reward actually granted and the updated
 * status, so no second GetStatus call is needed.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class DailyBonusProxy : Proxy, IDailyBonusProxy
    {
        protected override string RootPath => "dailybonus";

        protected override void OnDispose()
        {
        }

        public void GetStatus(Action<DailyBonusStatus> success, Action<IErrorInfo> fail)
        {
            GetRequest<DailyBonusStatusResponse>("status", string.Empty, response =>
            {
                success?.Invoke(response.DailyBonusStatus);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        public void TakeDailyBonus(Action<PlainReward, DailyBonusStatus> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest<TakeDailyBonusResponse>("take", string.Empty, response =>
            {
                // Both values arrive in one callback, reward first and then status.
                success?.Invoke(response.ActualReward, response.DailyBonusStatus);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }
    }
}
