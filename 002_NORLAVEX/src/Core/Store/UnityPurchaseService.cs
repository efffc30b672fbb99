/*
 * Builds the store catalogue from the given ids and types, then waits for Unity IAP to call back.
 * OnInitialized wraps each store product in a Product keyed by id and passes the list to the
 * service listener, while OnInitializeFailed passes the reason as text. Buy stores the purchase
 * listener under the product id. The next ProcessPurchase or OnPurchaseFailed for that id takes
 * the listener and removes it, so each stored listener hears one outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core.Store.Products;
using UnityEngine.Purchasing;
using Product = NORLAVEX.Core.Store.Products.Product;
using ProductMetadata = NORLAVEX.Core.Store.Products.ProductMetadata;
using ProductType = NORLAVEX.Core.Store.Products.ProductType;
using StoreProduct = UnityEngine.Purchasing.Product;
using StoreProductType = UnityEngine.Purchasing.ProductType;

namespace NORLAVEX.Core.Store
{
    /// <summary>
    /// The purchase backend on Unity IAP. A purchase is reported to the listener that started it,
    /// with the store's receipt and transaction id, and stays pending in the store until Complete.
    /// </summary>
    public sealed class UnityPurchaseService : IPurchaseService, IStoreListener
    {
        /// <summary>
        /// Filled in OnInitialized from the store's own product list. Buy by id and the purchase
        /// callbacks look products up here.
        /// </summary>
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
        /// <summary>
        /// Holds at most one waiting listener per product id. A second Buy of the same id before
        /// its outcome replaces the first listener, which then hears nothing.
        /// </summary>
        private readonly Dictionary<string, IPurchaseListener> _listeners = new Dictionary<string, IPurchaseListener>();

        /// <summary>
        /// Null until OnInitialized; Buy by id reports the product as unavailable while it is null.
        /// </summary>
        private IStoreController _storeController;
        private IPurchaseServiceListener _serviceListener;

        public void Initialize(IList<IProductInfo> products, IPurchaseServiceListener listener)
        {
            _serviceListener = listener;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var product in products)
            {
                // Product types are mapped to Unity's; a type outside the three known ones throws
                // before the store is initialized.
                builder.AddProduct(product.Id, ToStoreType(product.Type));
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public void Buy(string productId, IPurchaseListener listener)
        {
            Product product;
            // An id the store did not return, or a call before initialization, goes to
            // PurchaseUnavailable with a null product and never reaches the store.
            if (_storeController == null || !_products.TryGetValue(productId, out product))
            {
                listener.PurchaseUnavailable(null, "Product " + productId + " is not in the store");
                return;
            }

            Buy(product, listener);
        }

        public void Buy(IProduct product, IPurchaseListener listener)
        {
            // Kept by product id so the outcome callback, which only knows the store product, can
            // find the listener.
            _listeners[product.Info.Id] = listener;
            listener.PurchaseStarted(product);
            _storeController.InitiatePurchase(_storeController.products.WithID(product.Info.Id));
        }

        public void Complete(string productId)
        {
            // WithID finds the store product by id, and confirming tells the store that the
            // purchase left pending by ProcessPurchase has been handled.
            _storeController.ConfirmPendingPurchase(_storeController.products.WithID(productId));
        }

        public void Complete(IProduct product)
        {
            Complete(product.Info.Id);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            foreach (var storeProduct in controller.products.all)
            {
                var metadata = storeProduct.metadata;
                // The price is narrowed from the store's decimal to float. A repeated
                // initialization overwrites entries with the same id.
                _products[storeProduct.definition.id] = new Product(
                    new ProductInfo(storeProduct.definition.id, FromStoreType(storeProduct.definition.type)),
                    new ProductMetadata((float) metadata.localizedPrice, metadata.localizedPriceString, metadata.isoCurrencyCode));
            }

            _serviceListener.Initialized(_products.Values.Cast<IProduct>().ToList());
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _serviceListener.InitializationFailed(error.ToString());
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var storeProduct = e.purchasedProduct;
            // The purchased product must be one that OnInitialized recorded; the indexer throws
            // otherwise.
            var product = _products[storeProduct.definition.id];
            // Receipt and transaction id are written onto the shared Product, so the listener and
            // later holders of the same object see the latest purchase's values.
            product.Receipt = storeProduct.receipt;
            product.TransactionId = storeProduct.transactionID;
            TakeListener(product.Info.Id)?.PurchaseCompleted(product);
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(StoreProduct storeProduct, PurchaseFailureReason reason)
        {
            // A null store product becomes an empty id, which matches no recorded product and
            // finds a listener only if one was stored under an empty id.
            var id = storeProduct?.definition.id ?? string.Empty;
            Product product;
            _products.TryGetValue(id, out product);
            var listener = TakeListener(id);
            // Only a user cancel goes to PurchaseCancelled; every other reason is reported as
            // unavailable, with the reason's name as text.
            if (reason == PurchaseFailureReason.UserCancelled)
            {
                listener?.PurchaseCancelled(product, reason.ToString());
            }
            else
            {
                listener?.PurchaseUnavailable(product, reason.ToString());
            }
        }

        private IPurchaseListener TakeListener(string productId)
        {
            IPurchaseListener listener;
            // Removing the listener as it is taken means each stored listener receives one
            // outcome; an id with no listener returns null.
            if (_listeners.TryGetValue(productId, out listener))
            {
                _listeners.Remove(productId);
            }

            return listener;
        }

        private static StoreProductType ToStoreType(ProductType type)
        {
            switch (type)
            {
                case ProductType.Consumable: return StoreProductType.Consumable;
                case ProductType.NonConsumable: return StoreProductType.NonConsumable;
                case ProductType.Subscription: return StoreProductType.Subscription;
                // Enum values outside the three mapped types throw instead of being given a
                // default type.
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private static ProductType FromStoreType(StoreProductType type)
        {
            switch (type)
            {
                case StoreProductType.Consumable: return ProductType.Consumable;
                case StoreProductType.NonConsumable: return ProductType.NonConsumable;
                case StoreProductType.Subscription: return ProductType.Subscription;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
