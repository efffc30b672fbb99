/*
 * Weapon modifier fixed to AimCriticalHitChance; TypeString gives "AimCriticalHitChance/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AimCriticalHitChanceModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AimCriticalHitChance;
    }
}
