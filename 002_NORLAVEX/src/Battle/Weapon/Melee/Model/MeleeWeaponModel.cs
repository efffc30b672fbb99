using Design.Model.Enums;
using NORLAVEX.Battle.Weapon.Domain;

namespace NORLAVEX.Battle.Weapon.Melee.Model
{
    /// <summary>
    /// Melee weapon: no ammo; its swing arc is the weapon's full spread angle.
    /// </summary>
    public sealed class MeleeWeaponModel : WeaponModel, IMeleeWeaponModel
    {
        public MeleeWeaponModel(WeaponAnimationType weaponAnimationType)
            : base(WeaponCategory.Melee, weaponAnimationType, null)
        {
        }

        public float HitAngle => Angle;
    }
}
