/*
 * Weapon modifier fixed to SlowAfterShotTime; TypeString gives "SlowAfterShotTime/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SlowAfterShotTimeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAfterShotTime;
    }
}
