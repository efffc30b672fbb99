/*
 * Lists the battle control elements that the tutorial can show through
 * ITutorialViewManager.ShowControls.
 */
namespace NORLAVEX.Tutorial.Battle.UI
{
    public enum JoystickControlEnum
    {
        Joystick,
        FirstWeaponSlot,
        SecondWeaponSlot,
        MedicalKit,
        SteamKit,
        Reload,
        FireButton,
        SwitchWeaponButton,
        Accessory
    }
}
