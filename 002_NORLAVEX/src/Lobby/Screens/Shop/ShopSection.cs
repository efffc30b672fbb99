/*
 * Names the four shop sections: special offers, daily deals, hard currency and soft currency.
 */
namespace NORLAVEX.Lobby.Screens.Shop
{
    public enum ShopSection
    {
        SpecialOffers,
        DailyDeals,
        HardCurrency,
        SoftCurrency
    }
}
