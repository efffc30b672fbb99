/*
 * Weapon attribute whose Type always reports the AimAccuracy value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AimAccuracyAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AimAccuracy;
    }
}
