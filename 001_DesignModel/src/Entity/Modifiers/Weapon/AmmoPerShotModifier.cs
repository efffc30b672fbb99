/*
 * Weapon modifier fixed to AmmoPerShot; TypeString gives "AmmoPerShot/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class AmmoPerShotModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AmmoPerShot;
    }
}
