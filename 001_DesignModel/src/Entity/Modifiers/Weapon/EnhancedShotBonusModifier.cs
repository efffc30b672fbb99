/*
 * Weapon modifier fixed to EnhancedShotBonus; TypeString gives "EnhancedShotBonus/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class EnhancedShotBonusModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.EnhancedShotBonus;
    }
}
