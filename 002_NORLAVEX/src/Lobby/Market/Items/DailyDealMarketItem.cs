using Design.Model.Complex;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// One unit of a daily deal; Id is the deal unit.
    /// </summary>
    public sealed class DailyDealMarketItem : MarketItem
    {
        public DailyDealMarketItem(int unitId, Price price) : base(unitId, price)
        {
        }
    }
}
