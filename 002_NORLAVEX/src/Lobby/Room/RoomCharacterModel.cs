/*
 * Immutable id and name of one character in a room, set once in the constructor.
 */
namespace NORLAVEX.Lobby.Room
{
    public sealed class RoomCharacterModel : IRoomCharacterModel
    {
        public RoomCharacterModel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
    }
}
