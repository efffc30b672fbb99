/*
 * Weapon attribute whose only addition is a fixed SlowAimShot Type.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SlowAimShotAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SlowAimShot;
    }
}
