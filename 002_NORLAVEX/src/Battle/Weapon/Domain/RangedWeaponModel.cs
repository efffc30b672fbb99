/*
 * Adds ranged-weapon state to the base weapon model: spread, projectile speed, reload time and
 * magazine counts. Setting MagazineSize raises the base model-changed notification. AmmoInMagazine
 * raises its own AmmoInMagazineChanged event, and only when the value really differs. Subclass
 * constructors call RefreshWeapon to set fire interval and magazine size together, which also
 * primes the shot timer.
 */
using System;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Effects.Domain;
using Design.Model.Enums;

namespace NORLAVEX.Battle.Weapon.Domain
{
    public abstract class RangedWeaponModel: WeaponModel, IRangedWeaponModel
    {
        //shoot
        public float SpreadAngle { get; set; }
        public float ProjectileSpeed { get; set; }
        public float ReloadTime { get; set; }
        public float CameraScaleSniper { get; set; }

        //shoot container
        public int MagazineSize
        {
            get => _magazineSize;
            set
            {
                _magazineSize = value;
                ModelChanged();
            }
        }

        public float LoadAmmoTimer { get; set; }

        public int AmmoInMagazine
        {
            get => _ammoInMagazine;
            set
            {
                // Equal values return early, so setting 3 when the magazine already holds 3 sends
                // no AmmoInMagazineChanged.
                if (_ammoInMagazine == value)
                {
                    return;
                }

                _ammoInMagazine = value;
                AmmoInMagazineChanged?.Invoke(_ammoInMagazine);
            }
        }

        public event Action<int> AmmoInMagazineChanged;
        
        private int _ammoInMagazine;
        private int _magazineSize;

        protected RangedWeaponModel(WeaponCategory category, WeaponAnimationType weaponAnimationType, Ammo ammo,
            int chargedAmmo) : base(category, weaponAnimationType, ammo)
        {
            // Writes the field directly, so construction raises no AmmoInMagazineChanged.
            _ammoInMagazine = chargedAmmo;
        }

        protected void RefreshWeapon(float timeBetweenShoot, int magazineSize)
        {
            TimeBetweenShoot = timeBetweenShoot;
            MagazineSize = magazineSize;
            // Starting ShootTimer at TimeBetweenShoot lets the controller's "ShootTimer <
            // TimeBetweenShoot" check pass at once, so the first shot has no cooldown.
            ShootTimer = TimeBetweenShoot;
        }
    }
}
