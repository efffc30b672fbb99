/*
 * Preset for a single-projectile weapon with a narrow 6-degree spread. It holds six rounds, fires
 * every 0.25 s and reloads in one second.
 */
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Inventory;
using Design.Model.Enums;

namespace NORLAVEX.Battle.Weapon.Domain
{
    public sealed class SingleShootModel : RangedWeaponModel
    {
        private const int DefaultMagazineSize = 6;
        private const float DefaultTimeBetweenShoot = 0.25F;

        public SingleShootModel(WeaponCategory category, WeaponAnimationType weaponAnimationType, Ammo ammo,
            int chargedAmmo) : base(category, weaponAnimationType, ammo, chargedAmmo)
        {
            DamagePerShot = 65F;
            ProjectileSpeed = 14F;
            MaxRange = 12F;
            SpreadAngle = 6F;
            ReloadTime = 1F;
            RefreshWeapon(DefaultTimeBetweenShoot, DefaultMagazineSize);
            // The wind-up delay reuses the fire interval, so each shot waits 0.25 s after the
            // request.
            DelayBeforeShoot = DefaultTimeBetweenShoot;
            
            AimMoveEffect = new MoveEffect(0.7F);
        }
    }
}
