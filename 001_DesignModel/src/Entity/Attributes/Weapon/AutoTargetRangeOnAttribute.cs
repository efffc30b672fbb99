/*
 * Weapon attribute whose Type always reports the AutoTargetRangeOn value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AutoTargetRangeOnAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetRangeOn;
    }
}
