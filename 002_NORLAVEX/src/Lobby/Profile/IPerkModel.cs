/*
 * Declares a perk by its integer id and level, both read-only.
 */
namespace NORLAVEX.Lobby.Profile
{
    public interface IPerkModel
    {
        int Id { get; }
        int Level { get; }
    }
}
