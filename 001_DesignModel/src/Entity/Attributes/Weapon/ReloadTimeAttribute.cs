/*
 * Weapon attribute whose Type always reports the ReloadTime value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class ReloadTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ReloadTime;
    }
}
