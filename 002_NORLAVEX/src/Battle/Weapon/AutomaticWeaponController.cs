/*
 * Fires an automatic weapon's projectile and leads a live target. OnShoot picks an aim distance, a
 * target point and a flattened direction, then builds bullet data through the base class and
 * launches it. A dead or missing target falls back to a straight shot at full range along the
 * holder's shoot transform, with no target attached to the bullet.
 */
using System;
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
using NORLAVEX.Battle.Weapon.Range.Model;
using NORLAVEX.Battle.Weapon.Range.View;
using NORLAVEX.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace NORLAVEX.Battle.Weapon
{
    public class AutomaticWeaponController : RangedWeaponController<AutomaticWeaponView, AutomaticWeaponModel>
    {
        public AutomaticWeaponController(IUpdateSubscriber updateSubscriber, AutomaticWeaponView view, AutomaticWeaponModel model, IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model, reloadBehaviour)
        {
            // No wind-up delay before a shot for this weapon.
            Model.DelayBeforeShoot = 0;
        }

        protected override void OnShoot()
        {
            base.OnShoot();
            var hold = ShootData.WeaponHolder;
            var target = ShootData.Target;

            // Full range by default; a live target replaces it with the weapon-to-target distance.
            var autoAimDistance = Model.MaxRange;
            if (IsTargetCorrect(target))
            {
                autoAimDistance = Vector3.Distance(target.DestroyableView.Target.position, View.WeaponTransform.position);
            }
            
            var destroyableTransform = hold.DestroyableView.Target.transform;
            var forward = hold.View.ShootTransform.forward;

            var targetPosition = destroyableTransform.position + forward * autoAimDistance;

            if (IsTargetCorrect(target))
            {
                // Leads the target by its synced velocity times the flight time. At 20 units and
                // speed 40 the flight takes 0.5 s, so a target moving at (4,0,0) is aimed 2 units
                // ahead; ProjectileSpeed must be non-zero for this division.
                targetPosition = target.DestroyableView.Target.position + target.DestroyableModel.SyncVelocity * (autoAimDistance / Model.ProjectileSpeed);
            }
            else
            {
                target = null;
            }

            var direction = targetPosition - View.WeaponTransform.position;
            // Flattened onto the horizontal plane, so a target straight above or below gives a
            // zero vector, which normalizes to zero.
            direction.y = 0;
            
            var defaultBulletData = GetDefaultBulletData(target, direction.normalized);
            

            ShootProjectile(defaultBulletData);
            View.PlayShoot();
            // Restarts the fire-rate timer after the shot.
            Model.ShootTimer = 0;
        }

        private bool IsTargetCorrect(IDestroyableController target)
        {
            return target != null && target.DestroyableModel.IsAlive;
        }

        protected override void OnDispose() { }
    }
}
