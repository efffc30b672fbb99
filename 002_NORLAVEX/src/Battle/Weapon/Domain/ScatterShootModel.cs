/*
 * Shotgun-category preset. Each shot spends one magazine round but fires AmmoPerShoot pellets (5
 * by default) across a 25-degree fan. It holds two shots per magazine, fired one second apart,
 * after a 0.25 s delay.
 */
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Inventory;
using Design.Model.Enums;

namespace NORLAVEX.Battle.Weapon.Domain
{
    public sealed class ScatterShootModel : RangedWeaponModel
    {
        private const int DefaultMagazineSize = 2;
        private const float DefaultTimeBetweenShoot = 1F;
        
        /// <summary>
        /// The controller spaces pellets SpreadAngle / (AmmoPerShoot - 1) degrees apart; with the
        /// defaults that is 25 / 4 = 6.25.
        /// </summary>
        public int AmmoPerShoot = 5;

        public ScatterShootModel(WeaponAnimationType weaponAnimationType, Ammo ammo, int chargedAmmo) : base(
            WeaponCategory.Shotgun, weaponAnimationType, ammo, chargedAmmo)
        {
            DamagePerShot = 55F;
            ProjectileSpeed = 16F;
            MaxRange = 6.5F;
            SpreadAngle = 25F;
            ReloadTime = 3F;
            RefreshWeapon(DefaultTimeBetweenShoot, DefaultMagazineSize);
            // Wind-up before the shot fires; the controller counts it down before calling OnShoot.
            DelayBeforeShoot = 0.25f;
            
            AimMoveEffect = new MoveEffect(0.7F);
        }
    }
}
