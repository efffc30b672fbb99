/*
 * Market bundle subtype that adds nothing to MarketBundleModel.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public sealed class HardBundleModel : MarketBundleModel
    {
    }
}
