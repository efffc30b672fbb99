/*
 * Weapon modifier fixed to AimAccuracy; TypeString gives "AimAccuracy/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AimAccuracyModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AimAccuracy;
    }
}
