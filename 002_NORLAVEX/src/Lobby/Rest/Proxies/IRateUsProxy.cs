/*
 * Sends a player review with a rating and message for one platform, and reads the rate-us status
 * for that platform.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IRateUsProxy
    {
        void SendReview(Platform platform, int rating, string message, Action success, Action<IErrorInfo> fail);

        void GetStatus(Platform platform, Action<RateUsStatusResponse> success, Action<IErrorInfo> fail);
    }
}
