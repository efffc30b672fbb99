/*
 * Market bundle for special offers, adding the user offer id.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public sealed class SpecialBundleModel : MarketBundleModel
    {
        public string UserOfferId { get; set; }
    }
}
