/*
 * Craft tutorial steps: open the craft screen, then select and craft.
 */
namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft
{
    public enum CraftStepEnum
    {
        OpenCraft,
        SelectAndCraft
    }
}
