/*
 * Weapon categories numbered explicitly 0 to 8 from Melee to RocketLauncher, then Grenade at 100,
 * leaving 9 to 99 unused.
 */
namespace Design.Model.Enums
{
    public enum WeaponCategory
    {
        Melee              = 0,

        Pistol             = 1,

        Smg                = 2,

        Dmr                = 3,

        Shotgun            = 4,

        Carabin            = 5,

        AssaultRifle       = 6,

        SniperRifle        = 7,

        RocketLauncher     = 8,

        Grenade            = 100
    }
}
