/*
 * Weapon modifier fixed to CriticalHitChance; TypeString gives "CriticalHitChance/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class CriticalHitChanceModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CriticalHitChance;
    }
}
