/*
 * Weapon attribute whose only addition is a fixed Type of ScratchHitFactor.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class ScratchHitFactorAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitFactor;
    }
}
