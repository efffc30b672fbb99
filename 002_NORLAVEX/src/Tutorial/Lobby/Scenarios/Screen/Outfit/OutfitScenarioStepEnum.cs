/*
 * Outfit tutorial steps: open outfits, select and use them, then handle the use.
 */
namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit
{
    public enum OutfitScenarioStepEnum
    {
        OpenOutfits,
        SelectAndUseOutfits,
        OnUseOutfit
    }
}
