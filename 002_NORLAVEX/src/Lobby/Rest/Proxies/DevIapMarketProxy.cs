/*
 * Sends in-app purchase receipts to the market/dev route. It implements the same IIapMarketProxy
 * interface as GooglePlayIapMarketProxy and uses the same request shapes, so either can stand in
 * wherever that interface is expected.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class DevIapMarketProxy : Proxy, IIapMarketProxy
    {
        protected override string RootPath => "market/dev";

        public void PurchaseHardCurrency(int bundleId, string receipt, double originalAmount, string originalCurrency, Action success,
            Action<IErrorInfo> fail)
        {
            var request = new HardCurrencyPurchaseRequest
            {
                BundleId = bundleId,
                Receipt = receipt,
                OriginalAmount = originalAmount,
                OriginalCurrency = originalCurrency
            };

            // Hard-currency purchases report only success or failure; no response body reaches the
            // caller.
            PostWaitableRequest("hard", request.ToJson(), success, fail);
        }

        public void PurchaseSpecialOffer(string offerId, string receipt, double originalAmount,
            string originalCurrency,
            Action<SpecialOfferPurchaseResponse> success, Action<IErrorInfo> fail)
        {
            var request = new SpecialOfferPurchaseRequest
            {
                OfferId = offerId,
                Receipt = receipt,
                OriginalAmount = originalAmount,
                OriginalCurrency = originalCurrency
            };

            // Unlike hard currency, special offers hand the SpecialOfferPurchaseResponse back to
            // the caller.
            PostWaitableRequest("specialoffer", request.ToJson(), success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
