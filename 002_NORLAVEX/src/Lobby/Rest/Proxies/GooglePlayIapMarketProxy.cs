/*
 * Posts in-app purchase receipts to the market/google route. Request building and callback
 * handling match DevIapMarketProxy field for field; only RootPath differs.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class GooglePlayIapMarketProxy : Proxy, IIapMarketProxy
    {
        protected override string RootPath => "market/google";
        
        public void PurchaseHardCurrency(int bundleId, string receipt, double originalAmount, string originalCurrency, Action success, Action<IErrorInfo> fail)
        {
            var request = new HardCurrencyPurchaseRequest
            {
                BundleId = bundleId,
                Receipt = receipt,
                OriginalAmount = originalAmount,
                OriginalCurrency = originalCurrency
            };
            
            // Receipt, amount and currency code go into the body unchanged, and the callbacks go
            // straight to the helper.
            PostWaitableRequest("hard", request.ToJson(), success, fail);
        }

        public void PurchaseSpecialOffer(string offerId, string receipt, double originalAmount, string originalCurrency, Action<SpecialOfferPurchaseResponse> success, Action<IErrorInfo> fail)
        {
            var request = new SpecialOfferPurchaseRequest
            {
                OfferId = offerId,
                Receipt = receipt,
                OriginalAmount = originalAmount,
                OriginalCurrency = originalCurrency
            };
            
            // The special-offer response is handed to success untouched.
            PostWaitableRequest("specialoffer", request.ToJson(), success, fail);
        }

        protected override void OnDispose()
        { }
    }
}
