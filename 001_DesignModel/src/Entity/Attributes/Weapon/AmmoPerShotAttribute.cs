/*
 * Weapon attribute whose Type always reports the AmmoPerShot value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class AmmoPerShotAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.AmmoPerShot;
    }
}
