/*
 * Adds ammo gating, random spread, reload delegation and projectile spawning to the base weapon
 * controller. CanShoot refuses while reloading, during the cooldown, or with an empty magazine.
 * The base OnShoot removes one round. Subclasses call it first, then build bullet data with
 * GetDefaultBulletData and spawn bullets through ShootProjectile. ShootProjectile takes bullets
 * from the BulletFactory, so ApplyBulletFactory must run before the first shot.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Targeting;
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Weapon.Range.View;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Core;
using UnityEngine;
using NORLAVEX.UI.Game.HUD;
using System;
using NORLAVEX.Factory;
using NORLAVEX.Battle.Weapon.Projectile;

namespace NORLAVEX.Battle.Weapon
{
    public abstract class RangedWeaponController<TView, TModel> : WeaponController<TView, TModel>, IRangedWeaponController
        where TView : Component, IRangedWeaponView where TModel : class, IRangedWeaponModel
    {
        protected const float BulletOffsetShoot = 0.5F;
        
        protected RangedWeaponController(IUpdateSubscriber updateSubscriber, TView view, TModel model,
            IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model, reloadBehaviour)
        {
        }

        /// <summary>
        /// Zero or negative counts both count as empty.
        /// </summary>
        public bool IsMagazineEmpty => Model.AmmoInMagazine <= 0;

        public override bool CanShoot()
        {
            if (IsReloading() || Model.ShootTimer < Model.TimeBetweenShoot || Model.AmmoInMagazine <= 0)
            {
                return false;
            }

            return true;
        }

        //methods for return random spread direction, using SpreadAngle in model
        public Vector3 GetSpread(Vector3 targetPoint, Vector3 axis)
        {
            // Picks a uniform angle centred on the aim, for example SpreadAngle 6 gives a value
            // between -3 and 3 degrees.
            var angle = UnityEngine.Random.Range(-Model.SpreadAngle / 2, Model.SpreadAngle / 2);
            
            return GetSpread(targetPoint, axis, angle);
        }

        public Vector3 GetSpread(Vector3 targetPoint, Vector3 axis, float angle)
        {
            // Rotates the vector by angle degrees around axis; callers pass the barrel's up axis,
            // so the spread is sideways.
            return Quaternion.AngleAxis(angle, axis) * targetPoint;
        }

        public bool Reload(Action finishCallback, Action cancelCallback, Action<int> chargedAmmoCallback)
        {
            return _reloadBehaviour.Reload(finishCallback, cancelCallback, chargedAmmoCallback);
        }

        public void AbortReload()
        {
            _reloadBehaviour.Abort();
        }

        public override void ApplyWeaponReload(WeaponReloadBehaviour reloadBehaviour, bool primary)
        {
            if (primary)
            {
                // The primary weapon is registered here; the base call that follows only registers
                // secondaries, so each weapon is registered once.
                reloadBehaviour.ApplyPrimaryWeapon(this, (IRangedWeaponModel)Model);
            }
            
            base.ApplyWeaponReload(reloadBehaviour, primary);
        }

        protected override void OnShoot()
        {
            Model.AmmoInMagazine--;
        }

        protected void ShootProjectile(DefaultBulletData bulletData)
        {
            var bulletBehaviour = BulletFactory.GetDefaultBulletBehaviour(Model.RuntimeId, Model.ProjectileAssetName);
            // A zero direction leaves the bullet's existing orientation unchanged.
            if (bulletData.Direction != Vector3.zero)
            {
                bulletBehaviour.transform.forward = bulletData.Direction;
            }

            // Spawns half a unit behind the weapon transform along the shot direction, so
            // direction (0, 0, 1) puts it 0.5 back on z.
            bulletBehaviour.transform.position = View.WeaponTransform.position - bulletData.Direction * BulletOffsetShoot;
            bulletBehaviour.Shoot(bulletData);
        }

        protected DefaultBulletData GetDefaultBulletData(IDestroyableController target, Vector3 point)
        {
            // Direction receives the point argument, and callers pass an already normalized
            // direction. BulletRadius defaults to 0.1, which the scatter controller overrides.
            var bulletData = new DefaultBulletData
            {
                Data = ShootData,
                Damage = Model.DamagePerShot,
                Distance = Model.MaxRange,
                Direction = point,
                Speed = Model.ProjectileSpeed,
                Target = target,
                BulletRadius = 0.1F
            };

            return bulletData;
        }
    }
}
