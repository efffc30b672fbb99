/*
 * Weapon modifier fixed to EnhancedShotTime; TypeString gives "EnhancedShotTime/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class EnhancedShotTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.EnhancedShotTime;
    }
}
