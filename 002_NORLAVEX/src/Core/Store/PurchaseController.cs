using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.Store.Products;
using Zenject;

namespace NORLAVEX.Core.Store
{
    /// <summary>
    /// The app's store over the purchase backend: it keeps the products the store was initialized
    /// with and tells whether initialization has succeeded.
    /// </summary>
    public sealed class PurchaseController : IPurchaseController, IPurchaseServiceListener
    {
        [Inject, UsedImplicitly] private readonly IPurchaseService _purchaseService;

        private readonly List<IProduct> _products = new List<IProduct>();
        private IPurchaseServiceListener _listener;

        public bool Initialized { get; private set; }

        public void Initialize(IList<IProductInfo> products, IPurchaseServiceListener listener)
        {
            _listener = listener;
            _purchaseService.Initialize(products, this);
        }

        /// <summary>
        /// The products sold are consumables, and the store hands back owned purchases on its own at
        /// initialization, so there is nothing to ask the store for.
        /// </summary>
        public void RestorePurchases()
        {
        }

        public void Buy(string productId, IPurchaseListener listener)
        {
            _purchaseService.Buy(productId, listener);
        }

        public void Buy(IProduct product, IPurchaseListener listener)
        {
            _purchaseService.Buy(product, listener);
        }

        public void Complete(string productId)
        {
            _purchaseService.Complete(productId);
        }

        public void Complete(IProduct product)
        {
            _purchaseService.Complete(product);
        }

        public IProduct GetProduct(string productId)
        {
            return _products.FirstOrDefault(p => p.Info.Id == productId);
        }

        void IPurchaseServiceListener.Initialized(List<IProduct> products)
        {
            _products.Clear();
            _products.AddRange(products);
            Initialized = true;
            _listener?.Initialized(products);
        }

        void IPurchaseServiceListener.InitializationFailed(string reason)
        {
            Initialized = false;
            _listener?.InitializationFailed(reason);
        }
    }
}
