/*
 * Lists reward status and takes one reward by string id. On success, TakeReward passes the taken
 * PlainReward together with a list of Reward.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IRewardProxy
    {
        void GetRewardStatus(Action<List<Reward>> success, Action<IErrorInfo> fail);
        void TakeReward(string id, Action<PlainReward, List<Reward>> success, Action<IErrorInfo> fail);
    }
}
