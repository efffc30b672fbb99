/*
 * Redeems a promo code through the promo proxy and reports the result as a signal. Success sends
 * PromoUsedSignal carrying the returned PromoCodeStatus. Failure sends an empty
 * PromoUseFailSignal, and the HTTP status is only logged.
 */
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public sealed class PromoService : IPromoService
    {
        [Inject, UsedImplicitly] private IPromoProxy _promoProxy;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void Use(string code)
        {
            LogService.Log(this, LogType.Network, "Use promo: {0}", code);
            _promoProxy.Use(code, OnUsePromoSuccess, OnUsePromoFail);
        }

        private void OnUsePromoSuccess(PromoCodeStatus status)
        {
            LogService.Log(this, LogType.Network, "Use promo success.");
            // The status is passed on as received, so acting on its value is left to the
            // listeners.
            _signalBus.Fire(new PromoUsedSignal
            {
                PromoCodeStatus = status
            });
        }

        private void OnUsePromoFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Network, "Use promo fail: {0}", errorInfo.HttpStatusCode);
        
            _signalBus.Fire<PromoUseFailSignal>();
        }
    }
}
