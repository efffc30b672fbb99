/*
 * Weapon attribute whose only addition is a fixed SwitchTime Type.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SwitchTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SwitchTime;
    }
}
