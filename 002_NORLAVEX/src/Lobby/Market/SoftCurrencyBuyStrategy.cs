using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Services.Stores.Domain;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys a soft currency bundle with hard currency; the result is the design bundle.
    /// </summary>
    public class SoftCurrencyBuyStrategy : CurrencyBuyStrategy<SoftCurrencyBundleMarketItem>
    {
        [Inject, UsedImplicitly] private readonly SoftCurrencyStoreService _storeService;

        protected override void Buy(SoftCurrencyBundleMarketItem item, Action<object> success, Action<object> fail)
        {
            var model = new SoftBundleModel {Id = item.Id};
            _storeService.InitializePurchaseBundle(model);
            _storeService.PurchaseBundle(model, bundle => success(bundle), error => fail(error));
        }
    }
}
