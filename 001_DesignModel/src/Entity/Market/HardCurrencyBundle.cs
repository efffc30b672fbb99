/*
 * Localized hard-currency bundle holding an amount plus a bonus, a ProductId, a UnifiedUsd value,
 * a tag and a DiscountFactor.
 */
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity.Market
{
    public class HardCurrencyBundle : LocalizedEntity
    {
        public int Amount { get; set; }

        public int Bonus { get; set; }

        public string ProductId { get; set; }

        public double UnifiedUsd { get; set; }

        public MarketBundleTag Tag { get; set; }

        public double DiscountFactor { get; set; }

    }
}
