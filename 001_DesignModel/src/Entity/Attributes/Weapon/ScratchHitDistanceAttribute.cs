/*
 * Weapon attribute whose only addition is a fixed Type of ScratchHitDistance.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class ScratchHitDistanceAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitDistance;
    }
}
