using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Services.Stores;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Begins a craft (timed, instant or bought), or force-finishes the craft under way; the result is
    /// the item itself.
    /// </summary>
    public class BlueprintBuyStrategy : CurrencyBuyStrategy<BlueprintMarketItem>
    {
        [Inject, UsedImplicitly] private readonly IStoreService _storeService;

        protected override void Buy(BlueprintMarketItem item, Action<object> success, Action<object> fail)
        {
            if (item.IsForceCraft)
            {
                _storeService.ForceComplete(item.OutfitLevel?.Id, item.Price, () => success(item));
                return;
            }

            _storeService.BeginCraft(item, () => success(item));
        }
    }
}
