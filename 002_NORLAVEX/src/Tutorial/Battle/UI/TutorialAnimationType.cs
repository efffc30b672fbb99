/*
 * Tutorial animation kinds passed to ITutorialViewManager.ShowAnimation, covering battle controls,
 * lobby screens and axe hits.
 */
namespace NORLAVEX.Tutorial.Battle.UI
{
    public enum TutorialAnimationType
    {
        /// <summary>
        /// Values are numbered by position, so adding a member anywhere but the end changes every
        /// later value.
        /// </summary>
        None,
        MoveJoystick,
        Pickup,
        FirstWeaponAttack,
        FirstWeaponSelect,
        FirstWeaponReload,
        SecondWeaponSelect,
        SecondWeaponAttack,
        SecondWeaponReload,
        FirstWeaponEnhancedShoot,
        SecondWeaponEnhancedShoot,
        InventoryButton,
        KitButton,
        TapOnScreen,
        Minimap,
        PickupWeapon,
        EnterToBattle,
        OpenCraftButton,
        BlueprintTab,
        BlueprintSlots,
        CraftButton,
        OutfitSlots,
        OutfitUseButton,
        ShopFreeSlot,
        BushesDescription,
        MedKitButton,
        RightArrow,
        LeftArrow,
        OpenQuestsButton,
        OpenShopButton,
        OutfitStats,
        LobbyCharacter,
        StorageSlot,
        AxeFirst,
        AxeSecond,
        AxeHit,
        Hit
    }
}
