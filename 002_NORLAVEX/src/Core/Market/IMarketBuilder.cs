/*
 * Returns a dictionary keyed by Type whose values are buy strategies.
 */
using System;
using System.Collections.Generic;

namespace NORLAVEX.Core.Market
{
    public interface IMarketBuilder
    {
        Dictionary<Type, IBuyStrategy> GetItems();
    }
}
