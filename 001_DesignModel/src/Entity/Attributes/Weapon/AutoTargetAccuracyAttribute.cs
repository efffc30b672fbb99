/*
 * Weapon attribute whose Type always reports the AutoTargetAccuracy value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AutoTargetAccuracyAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetAccuracy;
    }
}
