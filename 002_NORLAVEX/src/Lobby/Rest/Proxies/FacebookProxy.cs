/*
 * Links the player's account to a Facebook identity. Connect and Override build the same
 * FacebookConnectRequest and post it to the same "connect" sub-path. They differ only in the
 * Override flag: Connect sets it to false and Override sets it to true.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class FacebookProxy : Proxy, IFacebookProxy
    {
        protected override string RootPath => "facebook";

        protected override void OnDispose()
        {
        }

        public void Connect(string userId, string token, Action<FacebookConnectResponse> success, Action<IErrorInfo> fail)
        {
            var request = new FacebookConnectRequest
            {
                SocialAuthenticate = new SocialAuthenticate
                {
                    UserId = userId,
                    Token = token,
                    Type = AuthenticationType.Facebook
                },
                Override = false
            };
            
            PostWaitableRequest("connect", request.ToJson(), success, fail);
        }

        /// <summary>
        /// This is the same call as Connect with the flag set to true. Both methods pass the
        /// FacebookConnectResponse straight to success.
        /// </summary>
        public void Override(string userId, string token, Action<FacebookConnectResponse> success, Action<IErrorInfo> fail)
        {
            var request = new FacebookConnectRequest
            {
                SocialAuthenticate = new SocialAuthenticate
                {
                    UserId = userId,
                    Token = token,
                    Type = AuthenticationType.Facebook
                },
                Override = true
            };
            PostWaitableRequest("connect", request.ToJson(), success, fail);
        }
    }
}
