/*
 * Buys soft-currency bundles through the market proxy by bundle id. On server success, the bundle
 * is looked up in the design snapshot, the wallet's soft balance is raised, and the bundle is
 * handed to the caller. On failure, the error is passed on. The initialize and cancel steps do
 * nothing for this store.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Services.Stores.Domain;
using NORLAVEX.Lobby.Profile;
using Zenject;

namespace NORLAVEX.Lobby.Services.Stores
{
    public class SoftCurrencyStoreService : IBundleStoreService<SoftBundleModel, Design.Model.Entity.Market.SoftCurrencyBundle>
    {
        [Inject]
        private readonly IDesignSnapshot _designSnapshot;

        [Inject]
        private readonly Lobby.Rest.Proxies.IMarketProxy _marketProxy;

        [Inject]
        private readonly IWalletModel _wallet;

        #region Implementation of IBundleStoreService<SoftBundleModel,SoftCurrencyBundle>

        public void InitializePurchaseBundle(SoftBundleModel model)
        {

        }

        public void PurchaseBundle(SoftBundleModel model, Action<Design.Model.Entity.Market.SoftCurrencyBundle> success, Action<Rest.IErrorInfo> fail)
        {
            _marketProxy.PurchaseSoftCurrency(model.Id, () => OnPurchaseSuccess(model.Id, success), (errorCode) => OnPurchaseFail(errorCode, fail));
        }

        public void CancelPurchaseBundle(SoftBundleModel model)
        {
        }

        #endregion

        /// <summary>
        /// The wallet is credited on the client with the design-snapshot amount and bonus for this id, after
        /// the server has confirmed the purchase.
        /// </summary>
        private void OnPurchaseSuccess(int marketItemId, Action<Design.Model.Entity.Market.SoftCurrencyBundle> success)
        {
            // The id is expected to exist in SoftCurrencyBundles, since the result is dereferenced
            // without a check.
            Design.Model.Entity.Market.SoftCurrencyBundle softCurrencyBundle = _designSnapshot.SoftCurrencyBundles.Find(b => b.Id == marketItemId);
            // A bundle with Amount 500 and Bonus 50 adds 550.
            _wallet.Soft.Value += softCurrencyBundle.Amount + softCurrencyBundle.Bonus;
            success?.Invoke(softCurrencyBundle);
        }

        private void OnPurchaseFail(Rest.IErrorInfo errorInfo, Action<Rest.IErrorInfo> fail)
        {
            fail?.Invoke(errorInfo);
        }
    }
}
