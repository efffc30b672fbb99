/*
 * Weapon attribute whose Type always reports the DamagePerShot value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class DamagePerShotAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.DamagePerShot;
    }
}
