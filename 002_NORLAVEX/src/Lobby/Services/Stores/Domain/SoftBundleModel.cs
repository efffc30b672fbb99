/*
 * Bundle model for soft-currency purchases, identified only by Id.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public sealed class SoftBundleModel : IBundleModel
    {
        public int Id { get; set; }
    }
}
