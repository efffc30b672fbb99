/*
 * Aim modes by order; None is 0, so an unset value reads as None.
 */
namespace Design.Model.Enums
{
    public enum WeaponAimType
    {
        None,

        Standard,

        Sniper,
        
        Scale
    }
}
