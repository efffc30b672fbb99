/*
 * Weapon attribute whose only addition is a fixed Type of SlowAfterShot.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SlowAfterShotAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAfterShot;
    }
}
