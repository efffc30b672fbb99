/*
 * Pickup kinds run from 0 to 9: Material, Kits and Medkit reuse existing values, and Armor and Bag
 * take explicit numbers after Weapon.
 */
namespace Torderia.Messaging.Protocol.Dto.Enums
{
    public enum PickupType
    {
        None,
        Accessory,
        Ammo,
        Backpack,
        Booster,
        Kit,
        Resource,
        Weapon,
        Material = Resource,
        Kits = Kit,
        Medkit = Kit,
        Armor = 8,
        Bag = 9
    }
}
