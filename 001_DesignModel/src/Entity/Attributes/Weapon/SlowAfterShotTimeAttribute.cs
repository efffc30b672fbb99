/*
 * Weapon attribute whose only addition is a fixed Type of SlowAfterShotTime.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SlowAfterShotTimeAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAfterShotTime;
    }
}
