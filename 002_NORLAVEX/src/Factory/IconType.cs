/*
 * Lists the icon categories that IIconFactory.CreateIcon takes together with an icon name.
 */
namespace NORLAVEX.Factory
{
    public enum IconType
    {
        Ammo,
        Armor,
        Backpack,
        Character,
        Material,
        MedicalKit,
        Outfit,
        SteamKit,
        Weapon,
        Accessory,
        Emoji,
        Characteristics,
        BoosterSlot,
        Booster
    }
}
