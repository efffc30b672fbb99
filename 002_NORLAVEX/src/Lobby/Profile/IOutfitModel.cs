/*
 * Declares an owned outfit: read-only id, level and set id, and a settable dressed flag.
 */
namespace NORLAVEX.Lobby.Profile
{
    public interface IOutfitModel
    {
        int Id { get; }
        int Level { get; }
        int SetId { get; }
        bool Dressed { get; set; }
    }
}
