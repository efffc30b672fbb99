/*
 * Immutable pair of outfit id and level passed to the craft-complete popup, set once through the
 * constructor.
 */
namespace NORLAVEX.Lobby.Popups.CraftOutfit
{
    public class CraftOutfitPopupModel
    {
        public CraftOutfitPopupModel(int outfitId, int outfitLevel)
        {
            OutfitId = outfitId;
            OutfitLevel = outfitLevel;
        }

        public int OutfitId { get; }
        public int OutfitLevel { get; }
    }
}
