// Stand-in for Unity IAP (UnityEngine.Purchasing): there is no store account, so the store
// initializes with the configured products (no store price: 0, no currency) and every purchase
// fails as declined, unless a test has approved the next purchase of that product with
// UnityEngine.Purchasing.StandIn.Store.Approve(productId, receipt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored and a fresh builder is returned; in Unity IAP the module
            // decides which store is used.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public sealed class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public sealed class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; } = string.Empty;
        public string isoCurrencyCode { get; internal set; } = string.Empty;
    }

    public sealed class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Always true here; in Unity IAP it reflects whether the store offered the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public sealed class ProductCollection
    {
        internal ProductCollection(IEnumerable<Product> products)
        {
            all = products.ToArray();
        }

        public Product[] all { get; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public sealed class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            // The listener is answered before Initialize returns, whereas Unity IAP initializes in
            // the background and calls back later.
            listener.OnInitialized(new StandIn.Store(listener, builder.Products), new StandIn.Extensions());
        }
    }
}

namespace UnityEngine.Purchasing.StandIn
{
    /// <summary>
    /// The store the stand-in answers from: a purchase succeeds only when approved beforehand.
    /// </summary>
    public sealed class Store : IStoreController
    {
        private static readonly Dictionary<string, Queue<string>> Approvals = new Dictionary<string, Queue<string>>();

        private readonly IStoreListener _listener;

        internal Store(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            _listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d)));
        }

        public ProductCollection products { get; }

        /// <summary>
        /// Host-facing: the next purchase of the product is paid and carries this receipt.
        /// </summary>
        public static void Approve(string productId, string receipt)
        {
            Queue<string> receipts;
            if (!Approvals.TryGetValue(productId, out receipts))
            {
                Approvals[productId] = receipts = new Queue<string>();
            }

            receipts.Enqueue(receipt);
        }

        public void InitiatePurchase(Product product)
        {
            Queue<string> receipts;
            if (product == null || !Approvals.TryGetValue(product.definition.id, out receipts) || receipts.Count == 0)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            product.receipt = receipts.Dequeue();
            product.transactionID = Guid.NewGuid().ToString("N");
            // The result is ignored: returning Pending does not keep the purchase for later
            // delivery, as Unity IAP does.
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        /// <summary>
        /// Nothing is kept pending here (a paid purchase is never delivered again), so there is
        /// nothing to finish.
        /// </summary>
        public void ConfirmPendingPurchase(Product product)
        {
        }
    }

    internal sealed class Extensions : IExtensionProvider
    {
    }
}
