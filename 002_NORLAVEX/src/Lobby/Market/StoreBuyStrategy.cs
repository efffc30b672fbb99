/*
 * A purchase runs in stages. The item is cast and its model is created and registered with the
 * bundle store service, and then the purchase controller buys the product with a Listener made for
 * this purchase. On a completed store payment the Listener copies the payment details into the
 * model and sends it to the server. Cancelled and unavailable outcomes both release the model on
 * the service.
 */
using System;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.Market;
using NORLAVEX.Core.Store;
using NORLAVEX.Core.Store.Products;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Services.Stores.Domain;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys items paid with real money: the store takes the payment, then the bundle store service
    /// has the server check the receipt and the price paid. The store purchase is completed only
    /// after the server has accepted it, so a purchase the server did not take stays pending.
    /// </summary>
    public abstract class StoreBuyStrategy<TItem, TModel> : IBuyStrategy
        where TItem : class, IMarketItem where TModel : MarketBundleModel
    {
        [Inject, UsedImplicitly] private readonly IPurchaseController _purchaseController;

        protected abstract IBundleStoreService<TModel, object> StoreService { get; }

        public void Buy(IMarketItem marketItem, Action<object> success, Action<object> fail, Action<object> cancel)
        {
            // The item must be a TItem. The market service picks this strategy by the item's
            // runtime type, and a mismatch throws InvalidCastException.
            var item = (TItem) marketItem;
            // With the store not initialized, no model is created and nothing is registered. Fail
            // receives the item itself.
            if (!_purchaseController.Initialized)
            {
                LogService.Warning(this, LogType.Market, "Store is not initialized, can't buy {0}", GetProductId(item));
                fail?.Invoke(item);
                return;
            }

            var model = CreateModel(item);
            // The model is registered before the store flow starts, so the listener can later
            // purchase or cancel that same model.
            StoreService.InitializePurchaseBundle(model);
            // A new Listener per purchase keeps this purchase's model and callbacks apart from any
            // other purchase.
            _purchaseController.Buy(GetProductId(item), new Listener(this, model, success, fail, cancel));
        }

        protected abstract TModel CreateModel(TItem item);

        protected abstract string GetProductId(TItem item);

        private sealed class Listener : IPurchaseListener
        {
            private readonly StoreBuyStrategy<TItem, TModel> _strategy;
            private readonly TModel _model;
            private readonly Action<object> _success;
            private readonly Action<object> _fail;
            private readonly Action<object> _cancel;

            public Listener(StoreBuyStrategy<TItem, TModel> strategy, TModel model, Action<object> success, Action<object> fail, Action<object> cancel)
            {
                _strategy = strategy;
                _model = model;
                _success = success;
                _fail = fail;
                _cancel = cancel;
            }

            public void PurchaseStarted(IProduct product)
            {
            }

            public void PurchaseCompleted(IProduct product)
            {
                // The server gets the receipt, the transaction id, and the localized price with
                // its ISO currency code, which is the amount actually paid.
                _model.Receipt = product.Receipt;
                _model.TransactionId = product.TransactionId;
                _model.OriginalAmount = product.Metadata.LocalizedPrice;
                _model.OriginalCurrency = product.Metadata.IsoCurrencyCode;
                _strategy.StoreService.PurchaseBundle(_model, result =>
                {
                    _strategy._purchaseController.Complete(product);
                    _success?.Invoke(result);
                }, error => _fail?.Invoke(error));
            }

            /// <summary>
            /// A user cancel and an unavailable product both release the model. The first reports
            /// the reason to cancel, the second reports it to fail.
            /// </summary>
            public void PurchaseCancelled(IProduct product, string reason)
            {
                _strategy.StoreService.CancelPurchaseBundle(_model);
                _cancel?.Invoke(reason);
            }

            public void PurchaseUnavailable(IProduct product, string reason)
            {
                _strategy.StoreService.CancelPurchaseBundle(_model);
                _fail?.Invoke(reason);
            }
        }
    }
}
