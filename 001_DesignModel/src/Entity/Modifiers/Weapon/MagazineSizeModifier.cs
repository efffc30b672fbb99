/*
 * Weapon modifier fixed to MagazineSize; TypeString gives "MagazineSize/" plus its WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class MagazineSizeModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.MagazineSize;
    }
}
