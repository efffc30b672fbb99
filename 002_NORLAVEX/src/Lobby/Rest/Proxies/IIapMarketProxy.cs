/*
 * Declares purchase reporting, either hard currency by bundle id or a special offer by offer id,
 * each with the receipt and the original amount and currency.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IIapMarketProxy
    {
        void PurchaseHardCurrency(int bundleId, string receipt, double originalAmount, string originalCurrency, Action success, Action<IErrorInfo> fail);
        void PurchaseSpecialOffer(string offerId, string receipt, double originalAmount, string originalCurrency, Action<SpecialOfferPurchaseResponse> success, Action<IErrorInfo> fail);
    }
}
