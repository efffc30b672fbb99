/*
 * Weapon behaviors valued by order, from Melee at 0 to Throw at 7.
 */
namespace Design.Model.Enums
{
    public enum WeaponBehavior
    {
        Melee,

        Single,

        Scatter,

        Automatic,

        Semiautomatic,

        Explosive,

        ChargedShot,

        Throw
    }
}
