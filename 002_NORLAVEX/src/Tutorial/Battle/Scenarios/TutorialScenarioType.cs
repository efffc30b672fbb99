/*
 * Names every tutorial scenario, battle and lobby alike, with None as 0 and the default value.
 * Values follow declaration order, so inserting a member shifts every later number.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public enum TutorialScenarioType
    {
        None,
        Greeting,
        MoveStep,
        Kill,
        EnhancedShoot,
        SwitchWeapon,
        AttackStep,
        Inventory,
        SafeZone,
        BotAgressive,
        FirstBattle,
        Craft,
        Outfit,
        Shop,
        Bushes,
        PickupSteamkit,
        InteractiveObject,
        Sniper,
        Quest,
        Storage,
        Workshop
    }
}
