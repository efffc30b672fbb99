/*
 * Weapon attribute whose Type always reports the AutoTargetRangeOff value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AutoTargetRangeOffAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetRangeOff;
    }
}
