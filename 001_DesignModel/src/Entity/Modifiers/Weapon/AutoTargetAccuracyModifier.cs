/*
 * Weapon modifier fixed to AutoTargetAccuracy; TypeString gives "AutoTargetAccuracy/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AutoTargetAccuracyModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AutoTargetAccuracy;
    }
}
