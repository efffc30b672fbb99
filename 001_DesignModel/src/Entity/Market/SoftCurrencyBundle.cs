/*
 * Localized soft-currency bundle priced through an int PriceInHardCurrency, with amount, bonus,
 * tag and discount factor.
 */
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity.Market
{
    public class SoftCurrencyBundle : LocalizedEntity
    {

        public int PriceInHardCurrency { get; set; }

        public int Amount { get; set; }

        public int Bonus { get; set; }

        public MarketBundleTag Tag { get; set; }

        public double DiscountFactor { get; set; }

    }
}
