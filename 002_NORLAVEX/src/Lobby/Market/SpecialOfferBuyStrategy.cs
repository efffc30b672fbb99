/*
 * Plugs special offers into the StoreBuyStrategy flow. The model carries both the design offer id
 * and the player's own offer id, and the store product id comes straight from the item.
 */
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Services.Stores.Domain;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys a special offer in the store; the result is the server's purchase response.
    /// </summary>
    public class SpecialOfferBuyStrategy : StoreBuyStrategy<SpecialOfferMarketItem, SpecialBundleModel>
    {
        [Inject, UsedImplicitly] private readonly SpecialOfferStoreService _storeService;

        /// <summary>
        /// Hands the injected service to the base class, which uses it to initialize, purchase and
        /// cancel the bundle.
        /// </summary>
        protected override IBundleStoreService<SpecialBundleModel, object> StoreService => _storeService;

        protected override SpecialBundleModel CreateModel(SpecialOfferMarketItem item)
        {
            return new SpecialBundleModel {Id = item.Id, UserOfferId = item.UserOfferId};
        }

        protected override string GetProductId(SpecialOfferMarketItem item)
        {
            return item.ProductId;
        }
    }
}
