/*
 * Weapon modifier fixed to SlowAfterShot; TypeString gives "SlowAfterShot/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class SlowAfterShotModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAfterShot;
    }
}
