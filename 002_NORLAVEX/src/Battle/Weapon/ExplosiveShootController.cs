/*
 * Fires a single explosive projectile. OnShoot aims like the automatic weapon, with a range
 * fallback, a velocity lead on a live target and a horizontal direction, but starts the ray from
 * the holder's shoot transform and applies spread. Its own ShootProjectile overload then spawns an
 * explosive bullet and launches it with ExplosionBulletData, whose area values are constants set
 * here rather than model values.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Targeting;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon.Domain;
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Weapon.Melee.Model;
using NORLAVEX.Battle.Weapon.Melee.Projectile;
using NORLAVEX.Battle.Weapon.Melee.View;
using NORLAVEX.Battle.Weapon.Projectile;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NORLAVEX.Battle.Weapon
{
    public class ExplosiveShootController : RangedWeaponController<SingleShootView, SingleShootModel>
    {
        public ExplosiveShootController(IUpdateSubscriber updateSubscriber, SingleShootView view, SingleShootModel model, IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model, reloadBehaviour)
        {
        }
        
        protected override void OnShoot()
        {
            base.OnShoot();
            var hold = ShootData.WeaponHolder;
            var target = ShootData.Target;

            var autoAimDistance = Model.MaxRange;
            if (IsTargetCorrect(target))
            {
                autoAimDistance = Vector3.Distance(target.DestroyableView.Target.position, View.WeaponTransform.position);
            }
            
            var shootPoint = hold.View.ShootTransform;
            var shootPointTransform = shootPoint.transform;
            var forward = shootPointTransform.forward;

           // Spread only affects shots without a live target, because a live target replaces
           // targetPosition with the lead point computed below.
           forward = GetSpread(forward, shootPointTransform.up);
            
            // The aim ray starts at the shoot transform, whereas the automatic weapon starts it at
            // the holder's destroyable target.
            var targetPosition = shootPointTransform.position + forward * autoAimDistance;

            if (IsTargetCorrect(target))
            {
                targetPosition = target.DestroyableView.Target.position + target.DestroyableModel.SyncVelocity * (autoAimDistance / Model.ProjectileSpeed);
            }
            else
            {
                target = null;
            }

            var direction = targetPosition - View.WeaponTransform.position;
            direction.y = 0;
            
            var defaultBulletData = GetBulletData(target, direction.normalized);
            
            ShootProjectile(defaultBulletData);
            View.PlayShoot();
            Model.ShootTimer = 0;
        }

        /// <summary>
        /// Draws the explosive bullet from BulletFactory by the weapon's runtime id and projectile
        /// asset name.
        /// </summary>
        private void ShootProjectile(ExplosionBulletData bulletData) 
        {
            var projectile = BulletFactory.GetExplosiveBulletBehaviour(Model.RuntimeId, Model.ProjectileAssetName); 
            
            // A zero direction, as when a vertical aim is flattened away, leaves the projectile's
            // existing facing unchanged.
            if (bulletData.Direction != Vector3.zero)
            {
                projectile.transform.forward = bulletData.Direction;
            }
            
            //to avoid collide with bullet owner
            projectile.transform.position = View.WeaponTransform.position - bulletData.Direction * 0.5f;
            projectile.Shoot(bulletData);
        }
        
        private bool IsTargetCorrect(IDestroyableController target)
        {
           return target != null && target.DestroyableModel.IsAlive;
        }

        /// <summary>
        /// Distance is the model's MaxRange even when a nearer target set the aim distance, and
        /// Damage and Speed also come from the model, while BulletRadius, AoeDamage and Radius are
        /// fixed values. The target is null when no live target was found.
        /// </summary>
        private ExplosionBulletData GetBulletData(IDestroyableController target, Vector3 point) 
        {
            return new ExplosionBulletData()
            {
                Data = ShootData,
                Damage = Model.DamagePerShot,
                Distance = Model.MaxRange,
                Direction = point,
                Speed = Model.ProjectileSpeed, 
                Target = target,
                BulletRadius = 0.1f,
                AoeDamage = 100f,
                Radius = 3
            };
        }

        protected override void OnDispose() { }
    }
}
