/*
 * Redeems a promo code and reports its PromoCodeStatus, or an IErrorInfo on failure.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IPromoProxy
    {
        void Use(string code, Action<PromoCodeStatus> success, Action<IErrorInfo> fail);
    }
}
