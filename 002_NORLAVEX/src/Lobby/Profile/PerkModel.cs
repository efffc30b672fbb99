/*
 * Immutable pair of perk Id and Level, both fixed at construction.
 */
namespace NORLAVEX.Lobby.Profile
{
    public class PerkModel : IPerkModel
    {
        public PerkModel(int id, int level)
        {
            Id = id;
            Level = level;
        }

        public int Id { get; }
        public int Level { get; }
    }
}
