/*
 * Market item kinds: Coins is 0, Dust is 1 and Gems is 2.
 */
namespace NORLAVEX.Store
{
    public enum MarketItemType
    {
        Coins = 0,
        Dust = 1,
        Gems = 2
    }
}
