/*
 * Declares one call that fetches leaderboard entries as a list through callbacks.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ILeaderboardProxy
    {
        void GetLeaderboard(Action<List<LeaderboardItemModel>> success, Action<IErrorInfo> fail);
    }
}
