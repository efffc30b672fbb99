using Design.Model.Complex;
using Design.Model.Entity;

namespace NORLAVEX.Lobby.Market.Items
{
    /// <summary>
    /// A craft of a blueprint: timed, instant, bought outright, or the force finish of a craft under
    /// way. Price is what the craft itself costs; MaterialsPrice what the missing materials cost.
    /// </summary>
    public sealed class BlueprintMarketItem : MarketItem
    {
        public BlueprintMarketItem(int id, OutfitLevel outfitLevel, Price price = null) : base(id, price)
        {
            OutfitLevel = outfitLevel;
        }

        public OutfitLevel OutfitLevel { get; }

        public bool IsInstantCraft { get; set; }

        public bool IsBuyCraft { get; set; }

        public bool IsForceCraft { get; set; }

        public Price MaterialsPrice { get; set; } = new Price();
    }
}
