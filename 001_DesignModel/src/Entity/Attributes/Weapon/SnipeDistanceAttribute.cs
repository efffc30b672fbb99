/*
 * Weapon attribute whose only addition is a fixed Type of SnipeDistance.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class SnipeDistanceAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.SnipeDistance;
    }
}
