using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// A soft currency bundle, paid in hard currency.
    /// </summary>
    public sealed class SoftCurrencyBundleMarketItem : MarketItem
    {
        public SoftCurrencyBundleMarketItem(int id, Price price) : base(id, price)
        {
        }
    }
}
