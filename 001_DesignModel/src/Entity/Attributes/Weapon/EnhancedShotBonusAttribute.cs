/*
 * Weapon attribute whose Type always reports the EnhancedShotBonus value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class EnhancedShotBonusAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.EnhancedShotBonus;
    }
}
