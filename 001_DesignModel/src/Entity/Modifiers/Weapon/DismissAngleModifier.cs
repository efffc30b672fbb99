/*
 * Weapon modifier fixed to DismissAngle; TypeString gives "DismissAngle/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class DismissAngleModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.DismissAngle;
    }
}
