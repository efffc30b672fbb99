/*
 * Weapon attribute whose Type always reports the DismissAngle value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class DismissAngleAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.DismissAngle;
    }
}
