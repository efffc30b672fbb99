/*
 * Weapon attribute whose only addition is a fixed SlowReload Type.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SlowReloadAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowReload;
    }
}
