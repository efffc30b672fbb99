/*
 * Maps each lobby market item type to a buy strategy created through the Zenject container, so
 * every strategy gets its injected fields filled. The market service then finds a strategy by the
 * item's runtime type.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.Market;
using NORLAVEX.Lobby.Market.Items;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// The lobby's items and the strategy that buys each kind.
    /// </summary>
    public class LobbyMarketBuilder : IMarketBuilder
    {
        /// <summary>
        /// Container that builds the strategies, so their [Inject] fields are set at creation.
        /// </summary>
        [Inject, UsedImplicitly] private readonly DiContainer _container;

        /// <summary>
        /// Each call creates new strategy instances and a new dictionary. The market service calls
        /// it only once.
        /// </summary>
        public Dictionary<Type, IBuyStrategy> GetItems()
        {
            return new Dictionary<Type, IBuyStrategy>
            {
                {typeof(BlueprintMarketItem), _container.Instantiate<BlueprintBuyStrategy>()},
                {typeof(MaterialMarketItem), _container.Instantiate<MaterialBuyStrategy>()},
                {typeof(SoftCurrencyBundleMarketItem), _container.Instantiate<SoftCurrencyBuyStrategy>()},
                {typeof(HardCurrencyBundleMarketItem), _container.Instantiate<HardCurrencyBuyStrategy>()},
                {typeof(SpecialOfferMarketItem), _container.Instantiate<SpecialOfferBuyStrategy>()},
                {typeof(DailyDealMarketItem), _container.Instantiate<DailyDealBuyStrategy>()},
                {typeof(BoosterMarketItem), _container.Instantiate<BoosterBuyStrategy>()}
            };
        }
    }
}
