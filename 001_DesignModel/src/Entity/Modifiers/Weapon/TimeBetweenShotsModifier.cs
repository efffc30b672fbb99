/*
 * Weapon modifier fixed to TimeBetweenShots; TypeString gives "TimeBetweenShots/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class TimeBetweenShotsModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.TimeBetweenShots;
    }
}
