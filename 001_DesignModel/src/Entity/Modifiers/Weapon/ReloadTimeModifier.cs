/*
 * Weapon modifier fixed to ReloadTime; TypeString gives "ReloadTime/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class ReloadTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ReloadTime;
    }
}
