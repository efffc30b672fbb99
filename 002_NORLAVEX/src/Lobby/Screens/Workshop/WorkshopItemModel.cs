using Design.Model.Entity;
using NORLAVEX.Lobby.Screens.Character.Outfit;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// One outfit of the workshop: the blueprint shown for it, the player's outfit (null when not
    /// owned), whether it is unlocked, and the level the player has (0 when not owned).
    /// </summary>
    public class WorkshopItemModel
    {
        public WorkshopItemModel(Blueprint blueprint, OutfitItemModel outfitItemModel, bool isUnlocked, int level)
        {
            Blueprint = blueprint;
            OutfitItemModel = outfitItemModel;
            IsUnlocked = isUnlocked;
            Level = level;
        }

        public Blueprint Blueprint { get; }

        public OutfitItemModel OutfitItemModel { get; }

        public bool IsUnlocked { get; }

        public int Level { get; }
    }
}
