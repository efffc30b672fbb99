using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// A combine of a material: Instant for the premium combine; MaterialsPrice is what the missing
    /// materials cost.
    /// </summary>
    public sealed class MaterialMarketItem : MarketItem
    {
        public MaterialMarketItem(int id, Price price) : base(id, price)
        {
        }

        public bool Instant { get; set; }

        public Price MaterialsPrice { get; set; }
    }
}
