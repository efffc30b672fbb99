/*
 * Runs as a Zenject initializable. It stops at once when the purchase controller is already
 * initialized. Otherwise it gathers product ids from the design snapshot and registers itself as
 * the listener, which only logs the reply.
 */
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity.Market;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.Store;
using NORLAVEX.Core.Store.Products;
using NORLAVEX.DesignModel;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Starts the store once, with the products of the design's hard currency bundles and special
    /// offer segments, all consumables.
    /// </summary>
    public class PurchaseInitializer : IInitializable, IPurchaseServiceListener
    {
        [Inject, UsedImplicitly] private readonly IPurchaseController _purchaseController;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        public void Initialize()
        {
            // Products are registered at most once per controller, even if Initialize runs again.
            if (_purchaseController.Initialized)
            {
                return;
            }

            // A null design list counts as empty. Bundle ids come first, then the ids of every
            // segment of every offer.
            var productIds = (_designSnapshot.HardCurrencyBundles ?? new List<HardCurrencyBundle>()).Select(b => b.ProductId)
                .Concat((_designSnapshot.SpecialOffers ?? new List<SpecialOffer>()).SelectMany(o => o.Segments).Select(s => s.ProductId));
            // Null or empty ids are dropped and duplicates kept once, so two segments sharing one
            // id give one product.
            var products = productIds.Where(id => !string.IsNullOrEmpty(id)).Distinct()
                .Select(id => (IProductInfo) new ProductInfo(id, ProductType.Consumable)).ToList();
            // This instance is passed as the listener, so Initialized or InitializationFailed
            // below receives the outcome.
            _purchaseController.Initialize(products, this);
        }

        public void Initialized(List<IProduct> products)
        {
            LogService.Log(this, LogType.Market, "Store initialized with {0} products", products.Count);
        }

        public void InitializationFailed(string reason)
        {
            LogService.Warning(this, LogType.Market, "Store initialization failed: {0}", reason);
        }
    }
}
