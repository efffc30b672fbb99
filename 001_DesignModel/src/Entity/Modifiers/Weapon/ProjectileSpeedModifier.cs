/*
 * Weapon modifier fixed to ProjectileSpeed; TypeString gives "ProjectileSpeed/" plus its
 * WeaponCategory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Weapon
{
    public class ProjectileSpeedModifier : WeaponModifier
    {
        public override WeaponAttributeType Type => WeaponAttributeType.ProjectileSpeed;
    }
}
