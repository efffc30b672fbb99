/*
 * Weapon attribute whose Type always reports the MagazineSize value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class MagazineSizeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.MagazineSize;
    }
}
