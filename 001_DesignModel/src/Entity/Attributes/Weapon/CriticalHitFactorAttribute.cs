/*
 * Weapon attribute whose Type always reports the CriticalHitFactor value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class CriticalHitFactorAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CriticalHitFactor;
    }
}
