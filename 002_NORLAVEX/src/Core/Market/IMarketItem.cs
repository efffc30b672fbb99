/*
 * Market item identified by an int id and carrying a Price.
 */
using Design.Model.Complex;

namespace NORLAVEX.Core.Market
{
    public interface IMarketItem
    {
        int Id { get; }

        Price Price { get; }
    }
}
