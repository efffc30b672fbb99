using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Registers a new account and signs in with its id and secret; the sign-in reply carries the
    /// access token of the session.
    /// </summary>
    public sealed class AuthenticationProxy : Proxy, IAuthenticationProxy
    {
        protected override string RootPath => "auth";

        public void Auth(string accountId, string secret, string advertisingId,
            Action<AuthenticationResponse> success, Action<IErrorInfo> fail)
        {
            var request = new AuthenticationRequest
            {
                AccountId = accountId,
                Secret = secret,
                AdvertisingId = advertisingId
            };
            PostRequest("signin", request.ToJson(), success, fail);
        }

        public void Register(string referralTag, Action<RegistrationResponse> success, Action<IErrorInfo> fail)
        {
            var request = new RegistrationRequest {ReferralTag = referralTag};
            PostRequest("register", request.ToJson(), success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
