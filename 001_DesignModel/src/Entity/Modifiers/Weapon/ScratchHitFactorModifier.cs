/*
 * Weapon modifier fixed to ScratchHitFactor; TypeString gives "ScratchHitFactor/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class ScratchHitFactorModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitFactor;
    }
}
