/*
 * Weapon attribute whose Type always reports the CriticalHitChance value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class CriticalHitChanceAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CriticalHitChance;
    }
}
