/*
 * Fires one bullet per shot. It aims along the barrel with random spread at the target's distance,
 * or at MaxRange. When the target exists and is alive, it instead leads the target using its
 * synced velocity and projectile flight time, and the bullet homes on it. The direction is
 * flattened to the horizontal plane before spawning.
 */
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon.Domain;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Core;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    public class SingleShootController : RangedWeaponController<SingleShootView, SingleShootModel>
    {
        public SingleShootController(IUpdateSubscriber updateSubscriber, SingleShootView view, SingleShootModel model,
            IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model, reloadBehaviour)
        {
        }

        protected override void OnShoot()
        {
            base.OnShoot();

            var weaponHolder = ShootData.WeaponHolder;
            var target = ShootData.Target;
            var targetDistance = Model.MaxRange;
            // Dead or missing targets fall back to MaxRange as the aim distance.
            if (IsTargetCorrect(target))
            {
                targetDistance = Vector3.Distance(target.DestroyableView.Target.position, View.WeaponTransform.position);
            }
            
            var barrel = weaponHolder.View.ShootTransform.transform;
            var direction = barrel.forward;
            direction = GetSpread(direction, barrel.up);
            var point = barrel.position + direction * targetDistance;

            if (IsTargetCorrect(target))
            {
                // Lead aim: flight time is distance divided by speed. A target 7 units away at
                // speed 14 gives 0.5 s, so velocity (2, 0, 0) moves the aim 1 unit ahead. This
                // replaces the spread point, so spread only applies without a valid target.
                point = target.DestroyableView.Target.position + target.DestroyableModel.SyncVelocity * (targetDistance / Model.ProjectileSpeed);
            }
            else
            {
                // Clearing a dead target makes the bullet fly by direction instead of homing.
                target = null;
            }

            var dir = point - View.WeaponTransform.position;
            // Dropping the vertical part keeps the shot level, even if barrel and target heights
            // differ.
            dir.y = 0F;
            
            var bulletData = GetDefaultBulletData(target, dir.normalized);
            ShootProjectile(bulletData);

            View.PlayShoot();
            Model.ShootTimer = 0F;
        }

        private bool IsTargetCorrect(IDestroyableController target)
        {
            return target != null && target.DestroyableModel.IsAlive;
        }
        
        protected override void OnDispose()
        {
        }
    }
}
