/*
 * Weapon modifier fixed to Range; TypeString gives "Range/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class RangeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.Range;
    }
}
