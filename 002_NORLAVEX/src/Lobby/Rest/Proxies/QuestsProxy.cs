using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Reads the quest progress and the rewards the quests give, and claims them: a standard quest
    /// by its id, the daily and weekly master quests by name.
    /// </summary>
    public sealed class QuestsProxy : Proxy, IQuestsProxy
    {
        protected override string RootPath => "quests";

        protected override void OnDispose()
        {
        }

        public void GetStatus(Action<QuestsStatusResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("status", string.Empty, success, fail);
        }

        public void GetRewards(Action<QuestsRewardResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("rewards", string.Empty, success, fail);
        }

        public void ClaimReward(int questId, Action<PlainReward> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest("claim/" + questId, string.Empty, success, fail);
        }

        public void ClaimDailyReward(Action<PlainReward> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest("claim/daily", string.Empty, success, fail);
        }

        public void ClaimWeeklyReward(Action<PlainReward> success, Action<IErrorInfo> fail)
        {
            PostWaitableRequest("claim/weekly", string.Empty, success, fail);
        }
    }
}
