/*
 * Weapon attribute whose only addition is a fixed Type of ScratchHitChance.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class ScratchHitChanceAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ScratchHitChance;
    }
}
