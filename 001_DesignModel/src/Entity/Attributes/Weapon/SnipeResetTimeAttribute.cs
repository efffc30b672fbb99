/*
 * Weapon attribute whose only addition is a fixed Type of SnipeResetTime.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SnipeResetTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeResetTime;
    }
}
