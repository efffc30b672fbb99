/*
 * Reads special-offer and daily-deal status and makes in-game purchases. The status reads pass a
 * null body, and each purchase sends its own request object. Only the daily deal returns a
 * response to the caller; soft-currency and booster purchases report success with no data.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class MarketProxy : Proxy, IMarketProxy
    {
        protected override string RootPath => "market";

        public void GetSpecialOfferStatus(Action<SpecialOfferStatusResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("specialoffer/status", null, success, fail);
        }

        public void GetDailyDealStatus(Action<DailyDealStatusResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("dailydeal/status", null, success, fail);
        }

        public void PurchaseDailyDeal(int unitId, Action<DailyDealPurchaseResponse> success, Action<IErrorInfo> fail)
        {
            var request = new DailyDealPurchaseRequest { UnitId = unitId };
            PostWaitableRequest("dailydeal/purchase", request.ToJson(), success, fail);
        }

        public void PurchaseSoftCurrency(int bundleId, Action success, Action<IErrorInfo> fail)
        {
            var request = new SoftCurrencyPurchaseRequest { BundleId = bundleId };
            PostWaitableRequest("soft", request.ToJson(), success, fail);
        }

        public void PurchaseBooster(int boosterId, int quality, Currency currency, int amount, Action success, Action<IErrorInfo> fail)
        {
            var request = new BoosterPurchaseRequest { BoosterId = boosterId, Quality = quality, Currency = currency, Amount = amount };
            // Boosters are bought with PostRequest, unlike the other purchases here, which use
            // PostWaitableRequest. Booster id, quality, currency and amount all travel in the
            // body.
            PostRequest("booster/purchase", request.ToJson(), success, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
