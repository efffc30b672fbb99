/*
 * Weapon modifier fixed to SpreadAngle; TypeString gives "SpreadAngle/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SpreadAngleModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SpreadAngle;
    }
}
