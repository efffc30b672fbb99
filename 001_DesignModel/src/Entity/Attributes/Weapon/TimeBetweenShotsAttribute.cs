/*
 * Weapon attribute whose only addition is a fixed Type of TimeBetweenShots.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class TimeBetweenShotsAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.TimeBetweenShots;
    }
}
