/*
 * Weapon modifier fixed to ScratchHitChance; TypeString gives "ScratchHitChance/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class ScratchHitChanceModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitChance;
    }
}
