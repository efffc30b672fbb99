using Design.Model.Complex;
using NORLAVEX.Core.Market;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// An item of the lobby market: its id and the in-game price, null when it is paid in the store.
    /// </summary>
    public abstract class MarketItem : IMarketItem
    {
        protected MarketItem(int id, Price price)
        {
            Id = id;
            Price = price;
        }

        public int Id { get; }

        public Price Price { get; }
    }
}
