/*
 * Weapon modifier fixed to CriticalHitFactor; TypeString gives "CriticalHitFactor/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class CriticalHitFactorModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.CriticalHitFactor;
    }
}
