/*
 * Weapon modifier fixed to DamagePerShot; TypeString gives "DamagePerShot/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class DamagePerShotModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.DamagePerShot;
    }
}
