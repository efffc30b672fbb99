/*
 * Handles the two pincode steps under the link route. Initiate posts an empty request and returns
 * a pincode with a TimeSpan from TimeToFinish. Use posts a code and returns an account id, a
 * secret and a character id.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class PincodeProxy : Proxy, IPincodeProxy
    {
        protected override string RootPath => "link";

        public void Use(string code, Action<string, string, string> success, Action<IErrorInfo> fail)
        {
            var request = new UsePincodeRequest {Code = code};

            PostWaitableRequest<UsePincodeResponse>("complete", request.ToJson(), response =>
            {
                // The three strings arrive by position, in the order account id, secret, character
                // id, so the caller's callback must take them in that order.
                success?.Invoke(response.AccountId, response.Secret, response.CharacterId);
            }, fail);
        }

        public void Initiate(Action<string, TimeSpan> success, Action<IErrorInfo> fail)
        {
            var request = new InitiatePincodeRequest();

            PostWaitableRequest<InitiatePincodeResponse>("initiate", request.ToJson(), response =>
            {
                success?.Invoke(response.Pincode, response.TimeToFinish);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
