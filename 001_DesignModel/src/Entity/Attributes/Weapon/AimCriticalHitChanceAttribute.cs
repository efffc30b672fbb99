/*
 * Weapon attribute whose Type always reports the AimCriticalHitChance value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AimCriticalHitChanceAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AimCriticalHitChance;
    }
}
