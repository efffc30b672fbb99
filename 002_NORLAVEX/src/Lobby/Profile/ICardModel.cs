/*
 * Declares a card model identified only by a read-only integer Id.
 */
namespace NORLAVEX.Lobby.Profile
{
    public interface ICardModel
    {
        int Id { get; }
    }
}
