/*
 * Weapon modifier fixed to SnipeDistance; TypeString gives "SnipeDistance/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SnipeDistanceModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeDistance;
    }
}
