/*
 * Weapon attribute whose Type always reports the Range value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class RangeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.Range;
    }
}
