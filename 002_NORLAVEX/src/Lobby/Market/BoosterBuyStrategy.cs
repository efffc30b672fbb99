/*
 * Passes the booster purchase to the booster store service; the base class checks the wallet first
 * and charges the price after success.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys boosters; the result is the item itself.
    /// </summary>
    public class BoosterBuyStrategy : CurrencyBuyStrategy<BoosterMarketItem>
    {
        [Inject, UsedImplicitly] private readonly BoosterStoreService _storeService;

        protected override void Buy(BoosterMarketItem item, Action<object> success, Action<object> fail)
        {
            // The store's booster result, not the item, goes to success, and its error goes to
            // fail.
            _storeService.PurchaseBooster(item, boosterItem => success(boosterItem), error => fail(error));
        }
    }
}
