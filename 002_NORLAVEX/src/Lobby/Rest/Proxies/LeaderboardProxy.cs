/*
 * Fetches the global leaderboard and passes only its item list to the caller; fail is forwarded
 * without wrapping.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class LeaderboardProxy : Proxy, ILeaderboardProxy
    {
        protected override string RootPath => "leaderboard";

        public void GetLeaderboard(Action<List<LeaderboardItemModel>> success, Action<IErrorInfo> fail)
        {
            // There is a single board at the "global" sub-path, requested with no filter or
            // paging.
            GetRequest<LeaderboardResponse>("global", string.Empty, response =>
            {
                success?.Invoke(response.Items);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
