using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// Quantity boosters of one quality; Price is the total.
    /// </summary>
    public sealed class BoosterMarketItem : MarketItem
    {
        public BoosterMarketItem(int id, int quality, int quantity, Price price) : base(id, price)
        {
            Quality = quality;
            Quantity = quantity;
        }

        public int Quality { get; }

        public int Quantity { get; }
    }
}
