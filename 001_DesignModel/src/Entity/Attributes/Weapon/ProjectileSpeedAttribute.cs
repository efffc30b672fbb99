/*
 * Weapon attribute whose Type always reports the ProjectileSpeed value.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Weapon
{
    public class ProjectileSpeedAttribute : WeaponAttribute
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ProjectileSpeed;
    }
}
