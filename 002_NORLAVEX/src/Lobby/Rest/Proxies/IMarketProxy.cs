/*
 * Declares the market calls for daily deals, soft-currency bundles, special offers and boosters.
 * Each call is asynchronous and reports its outcome through a success callback or a fail callback
 * that receives an IErrorInfo.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IMarketProxy : IProxy
    {
        void GetDailyDealStatus(Action<DailyDealStatusResponse> success, Action<IErrorInfo> fail);

        void PurchaseDailyDeal(int unitId, Action<DailyDealPurchaseResponse> success, Action<IErrorInfo> fail);

        void PurchaseSoftCurrency(int bundleId, Action success, Action<IErrorInfo> fail);

        void GetSpecialOfferStatus(Action<SpecialOfferStatusResponse> success, Action<IErrorInfo> fail);

        /// <summary>
        /// The booster purchase names the quality, currency and amount to spend, and its success
        /// callback carries no response data.
        /// </summary>
        void PurchaseBooster(int boosterId, int quality, Currency currency, int amount, Action success, Action<IErrorInfo> fail);
    }
}
