/*
 * Buys a market item and reports the result through success, fail and cancel callbacks.
 */
using System;

namespace NORLAVEX.Core.Market
{
    public interface IBuyStrategy
    {
        void Buy(IMarketItem marketItem, Action<object> success, Action<object> fail, Action<object> cancel);
    }
}
