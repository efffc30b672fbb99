using System;
using JetBrains.Annotations;
using NORLAVEX.Core.Market;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys items priced in game currency. Without enough money NotEnoughMoneySignal is fired and the
    /// purchase cancelled; once the server has taken the purchase, the price is taken off the wallet.
    /// </summary>
    public abstract class CurrencyBuyStrategy<TItem> : IBuyStrategy where TItem : class, IMarketItem
    {
        [Inject, UsedImplicitly] private readonly IWalletModel _wallet;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        public void Buy(IMarketItem marketItem, Action<object> success, Action<object> fail, Action<object> cancel)
        {
            var item = (TItem) marketItem;
            if (item.Price != null && !_wallet.IsEnoughCurrency(item.Price))
            {
                _signalBus.Fire(new NotEnoughMoneySignal {Price = item.Price});
                cancel?.Invoke(item);
                return;
            }

            Buy(item, result =>
            {
                if (item.Price != null)
                {
                    _wallet.Charge(item.Price);
                }

                success?.Invoke(result);
            }, error => fail?.Invoke(error));
        }

        protected abstract void Buy(TItem item, Action<object> success, Action<object> fail);
    }
}
