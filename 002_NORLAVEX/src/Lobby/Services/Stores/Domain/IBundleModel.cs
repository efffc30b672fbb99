/*
 * A bundle model's only member is a settable integer Id.
 */
namespace NORLAVEX.Lobby.Services.Stores.Domain
{
    public interface IBundleModel
    {
        int Id { get; set; }
    }
}
