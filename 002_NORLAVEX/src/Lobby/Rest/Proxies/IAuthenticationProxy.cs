/*
 * Declares account calls that report through callbacks: Auth with account id, secret and
 * advertising id, and Register with a referral tag; the proxy is also disposable.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IAuthenticationProxy : IProxy, IDisposable
    {
        void Auth(string accountId, string secret, string advertisingId,
            Action<AuthenticationResponse> success, Action<IErrorInfo> fail);

        void Register(string referralTag,
            Action<RegistrationResponse> success, Action<IErrorInfo> fail);
    }
}
