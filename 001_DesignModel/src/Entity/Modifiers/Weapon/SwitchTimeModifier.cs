/*
 * Weapon modifier fixed to SwitchTime; TypeString gives "SwitchTime/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SwitchTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SwitchTime;
    }
}
