/*
 * Declares Connect and Override calls that take a user id and token and both return
 * FacebookConnectResponse.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IFacebookProxy
    {
        void Connect(string userId, string token,
            Action<FacebookConnectResponse> success,
            Action<IErrorInfo> fail);

        void Override(string userId, string token,
            Action<FacebookConnectResponse> success,
            Action<IErrorInfo> fail);
    }
}
