/*
 * Gives the generic store purchase three things: the hard currency service, a model holding the
 * item's id, and the item's product id.
 */
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Services.Stores.Domain;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys a hard currency bundle in the store; the result is the design bundle.
    /// </summary>
    public class HardCurrencyBuyStrategy : StoreBuyStrategy<HardCurrencyBundleMarketItem, HardBundleModel>
    {
        [Inject, UsedImplicitly] private readonly HardCurrencyStoreService _storeService;

        /// <summary>
        /// This is the service the base class buys through.
        /// </summary>
        protected override IBundleStoreService<HardBundleModel, object> StoreService => _storeService;

        protected override HardBundleModel CreateModel(HardCurrencyBundleMarketItem item)
        {
            // Only Id is copied from the item; the rest of the model keeps its defaults.
            return new HardBundleModel {Id = item.Id};
        }

        protected override string GetProductId(HardCurrencyBundleMarketItem item)
        {
            // The product id is a separate value from the item's Id.
            return item.ProductId;
        }
    }
}
