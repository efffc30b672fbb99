/*
 * Exposes the read-only id and name of a character in a room.
 */
namespace NORLAVEX.Lobby.Room
{
    public interface IRoomCharacterModel
    {
        string Id { get; }
        string Name { get; }
    }
}
