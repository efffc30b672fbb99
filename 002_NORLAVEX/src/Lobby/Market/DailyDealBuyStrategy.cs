using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys one unit of a daily deal; the result is the material and amount received.
    /// </summary>
    public class DailyDealBuyStrategy : CurrencyBuyStrategy<DailyDealMarketItem>
    {
        [Inject, UsedImplicitly] private readonly DailyDealStoreService _storeService;

        protected override void Buy(DailyDealMarketItem item, Action<object> success, Action<object> fail)
        {
            _storeService.PurchaseDailyDeal(item.Id, result => success(result), error => fail(error));
        }
    }
}
