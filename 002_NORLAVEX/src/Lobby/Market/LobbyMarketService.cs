using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.Market;
using Zenject;

namespace NORLAVEX.Lobby.Market
{
    /// <summary>
    /// Buys an item through the strategy the market builder gives for the item's type; exactly one
    /// of the callbacks is called, with the strategy's result.
    /// </summary>
    public class LobbyMarketService : IMarketService
    {
        [Inject, UsedImplicitly] private readonly IMarketBuilder _marketBuilder;

        private Dictionary<Type, IBuyStrategy> _strategies;

        public void Buy(IMarketItem marketItem, Action<object> success, Action<object> fail = null, Action<object> cancel = null)
        {
            if (_strategies == null)
            {
                _strategies = _marketBuilder.GetItems();
            }

            IBuyStrategy strategy;
            if (!_strategies.TryGetValue(marketItem.GetType(), out strategy))
            {
                LogService.Error(this, LogType.Market, "No buy strategy for {0}", marketItem.GetType().Name);
                fail?.Invoke(marketItem);
                return;
            }

            strategy.Buy(marketItem, success, fail, cancel);
        }
    }
}
