/*
 * Reward calls that unwrap the server's response objects and hand callers bare lists. A missing
 * list becomes an empty one, so callers need no null check.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Lists the rewards waiting to be taken and takes one by id.
    /// </summary>
    public sealed class RewardProxy : Proxy, IRewardProxy
    {
        protected override string RootPath => "reward";

        protected override void OnDispose()
        {
        }

        public void GetRewardStatus(Action<List<Reward>> success, Action<IErrorInfo> fail)
        {
            // The reply is read as RewardStatusResponse, and only its list is passed on.
            GetRequest<RewardStatusResponse>("status", string.Empty,
                response => success?.Invoke(response.Rewards ?? new List<Reward>()), fail);
        }

        public void TakeReward(string id, Action<PlainReward, List<Reward>> success, Action<IErrorInfo> fail)
        {
            var request = new TakeRewardRequest {RewardId = id};
            // Waitable. The reply gives both what was actually granted and the rewards still
            // waiting, so the caller can refresh its list without another status call.
            PostWaitableRequest<TakeRewardResponse>("take", request.ToJson(),
                response => success?.Invoke(response.ActualReward, response.Rewards ?? new List<Reward>()), fail);
        }
    }
}
