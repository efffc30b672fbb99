/*
 * Weapon attribute whose Type always reports the EnhancedShotTime value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class EnhancedShotTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.EnhancedShotTime;
    }
}
