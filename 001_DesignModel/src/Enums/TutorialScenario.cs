/*
 * Tutorial scenarios valued by position, None 0 to Quest 8; Obsolete members still hold their
 * slots, keeping Shop at 5.
 */
namespace Design.Model.Enums
{
    public enum TutorialScenario
    {
        None,

        FirstBattle,

        FirstCraft,

        Outfit,

        [System.Obsolete]
        Storage,

        Shop,

        [System.Obsolete]
        SecondBattle,

        [System.Obsolete]
        SecondCraft,

        Quest
    }
}
