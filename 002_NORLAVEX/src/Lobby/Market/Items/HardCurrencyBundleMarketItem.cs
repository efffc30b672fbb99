using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// A hard currency bundle, paid in the store under ProductId.
    /// </summary>
    public sealed class HardCurrencyBundleMarketItem : MarketItem
    {
        public HardCurrencyBundleMarketItem(int id, Price price, string productId) : base(id, price)
        {
            ProductId = productId;
        }

        public string ProductId { get; }
    }
}
