/*
 * Weapon modifier fixed to SnipeResetTime; TypeString gives "SnipeResetTime/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SnipeResetTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeResetTime;
    }
}
