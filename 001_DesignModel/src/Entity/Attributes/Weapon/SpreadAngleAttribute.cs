/*
 * Weapon attribute whose only addition is a fixed SpreadAngle Type.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SpreadAngleAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SpreadAngle;
    }
}
