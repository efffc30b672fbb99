/*
 * Buy entry point where the fail and cancel callbacks are optional and default to null.
 */
using System;

namespace NORLAVEX.Core.Market
{
    public interface IMarketService
    {
        void Buy(IMarketItem marketItem, Action<object> success, Action<object> fail = null, Action<object> cancel = null);
    }
}
