/*
 * Passes the item to the store service's material combine and reports the same item to success
 * once the service calls back.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Combines a material; the result is the item itself.
    /// </summary>
    public class MaterialBuyStrategy : CurrencyBuyStrategy<MaterialMarketItem>
    {
        [Inject, UsedImplicitly] private readonly IStoreService _storeService;

        protected override void Buy(MaterialMarketItem item, Action<object> success, Action<object> fail)
        {
            // The lambda ignores any service result and hands success the item it was given.
            _storeService.CombineMaterial(item, () => success(item));
        }
    }
}
