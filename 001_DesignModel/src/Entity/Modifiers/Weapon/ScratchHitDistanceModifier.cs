/*
 * Weapon modifier fixed to ScratchHitDistance; TypeString gives "ScratchHitDistance/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class ScratchHitDistanceModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitDistance;
    }
}
