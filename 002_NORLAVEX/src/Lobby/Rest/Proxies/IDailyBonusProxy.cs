/*
 * Declares daily bonus calls; taking the bonus returns both a reward and a status.
 */
using System;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IDailyBonusProxy
    {
        void GetStatus(Action<DailyBonusStatus> success, Action<IErrorInfo> fail);
        void TakeDailyBonus(Action<PlainReward, DailyBonusStatus> success, Action<IErrorInfo> fail);
    }
}
