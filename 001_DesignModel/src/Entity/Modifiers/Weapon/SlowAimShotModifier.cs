/*
 * Weapon modifier fixed to SlowAimShot; TypeString gives "SlowAimShot/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SlowAimShotModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAimShot;
    }
}
