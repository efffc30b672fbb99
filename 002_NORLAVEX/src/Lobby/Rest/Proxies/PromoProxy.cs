/*
 * Redeems a promo code by posting it to the "use" sub-path and returns only the resulting
 * PromoCodeStatus.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public sealed class PromoProxy : Proxy, IPromoProxy
    {
        protected override string RootPath => "promocode";

        public void Use(string code, Action<PromoCodeStatus> success, Action<IErrorInfo> fail)
        {
            var request = new UsePromoRequest {Code = code};

            PostWaitableRequest<UsePromoResponse>("use", request.ToJson(), response =>
            {
                // The rest of the response is dropped, and fail is forwarded unchanged.
                success?.Invoke(response.Status);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
