/*
 * Fires a fan of pellets per shot. OnShoot spends one magazine round, then spawns AmmoPerShoot
 * bullets at angles that alternate around the barrel direction. Each pellet aims at a point at the
 * target's distance, or at MaxRange when there is no target. Pellets never home on the target.
 * This controller's CanShoot only checks cooldown and ammo, so an ongoing reload does not block
 * firing.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Weapon.Domain;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Core;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    public sealed class ScatterShootWeaponController : RangedWeaponController<ScatterShootWeaponView, ScatterShootModel>
    {
        private const float BulletRadius = 0.2F;
        
        public ScatterShootWeaponController(IUpdateSubscriber updateSubscriber, ScatterShootWeaponView view,
            ScatterShootModel model, IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model,
            reloadBehaviour)
        {
        }

        protected override void OnShoot()
        {
            base.OnShoot();
            
           // With the defaults, 25 / (5 - 1) = 6.25 degrees between neighbouring pellets.
           var stepAngle = Model.SpreadAngle / (Model.AmmoPerShoot - 1);
           for (var i = 0; i < Model.AmmoPerShoot; i++)
           {
              // Odd indices go to the negative side. Integer division in n gives 0, 1, 1, 2, 2, so
              // the five angles are 0, -6.25, 6.25, -12.5 and 12.5, covering the whole 25-degree
              // spread.
              var k = i % 2 == 1 ? -1 : 1;
              var n = (i + 1) / 2;
              var angle = k * n * stepAngle;

              ShootOneBullet(angle);
           }
            
            // The timer is reset once for the whole fan, so the cooldown starts after all pellets
            // spawn.
            Model.ShootTimer = 0F;
            View.PlayShoot();
        }

        protected override void OnDispose()
        {
        }

        private void ShootOneBullet(float angle)
        {
            var weaponHolder = ShootData.WeaponHolder;
            var target = ShootData.Target;
            
            var targetDistance = Model.MaxRange;
            if (target != null)
            {
                // The distance is only used to set the aim point; the target itself is not passed
                // to the bullet.
                targetDistance = Vector3.Distance(target.DestroyableView.Target.position, View.WeaponTransform.position);
            }
            var barrel = weaponHolder.View.ShootTransform.transform;
            var direction = barrel.forward;
            direction = GetSpread(direction, barrel.up, angle);
            // The aim point is taken relative to the weapon transform, and the bullet spawns from
            // that transform.
            var point = barrel.position + direction * targetDistance - View.WeaponTransform.position;
            var distance = point.magnitude;
            var dir = point / distance;
            // A null target with IgnoreTarget makes every pellet fly straight along its own fan
            // direction.
            var bulletData = GetDefaultBulletData(null, dir);
            bulletData.BulletRadius = BulletRadius;
            bulletData.IgnoreTarget = true;
            ShootProjectile(bulletData);
        }

        public override bool CanShoot()
        {
            if (Model.ShootTimer < Model.TimeBetweenShoot || Model.AmmoInMagazine <= 0)
            {
                return false;
            }

            return true;
        }
    }
}
