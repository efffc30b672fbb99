/*
 * Loot item kinds numbered explicitly 0 to 6; Grenade here is 6, while WeaponCategory.Grenade is
 * 100.
 */
namespace Design.Model.Enums
{
    public enum LootTierItemType
    {
        Weapon          = 0,

        Material        = 1,

        MedicalKit      = 2,

        SteamKit        = 3,

        Ammo            = 4,

        Backpack        = 5,

        Grenade         = 6
    }
}
