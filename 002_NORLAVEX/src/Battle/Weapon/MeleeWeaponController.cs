/*
 * Delays a melee hit until its swing animation has played. OnShoot plays the swing and records a
 * real-time hit moment, and OnUpdate spawns the melee bump from BulletFactory once that moment has
 * passed. Only one hit can be pending: a new swing before the first one lands overwrites the
 * stored time and holder.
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

namespace NORLAVEX.Battle.Weapon
{
    public sealed class MeleeWeaponController : WeaponController<MeleeWeaponView, MeleeWeaponModel>, IMeleeWeaponController
    {
        public MeleeWeaponController(IUpdateSubscriber updateSubscriber, MeleeWeaponView view, MeleeWeaponModel model, IReloadBehaviour reloadBehaviour) : base(updateSubscriber, view, model, reloadBehaviour)
        {
        }

        public float Distance => Model.MaxRange;
        public float Angle => Model.HitAngle;

        private const float Offset = 1f;
        private const float PlayerRadius = 0.4f;
        private const float AnimationTime = 0.2f;
        
        private float _timeToHit;
        private bool _dealDamage;
        private IDestroyableController _holder;
        private float _enhancedFactor;

        /// <summary>
        /// Ready once the shoot timer reaches TimeBetweenShoot; this override checks nothing else.
        /// </summary>
        public override bool CanShoot() => Model.ShootTimer >= Model.TimeBetweenShoot;

        protected override void OnShoot()
        {
            View.PlayShoot();
            _dealDamage = true;
            // The hit lands 0.2 s after the swing in real time, so a swing at 5.00 spawns its bump
            // on the first update after 5.20.
            _timeToHit = Time.realtimeSinceStartup + AnimationTime;
            _holder = ShootData.WeaponHolder;
            _enhancedFactor = ShootData.EnhancedFactor;;
        }

        protected override void OnDispose() { }

        private void ShootProjectile(IDestroyableController weaponHolder, float enhancedFactor)
        {
            var axeMeleeProjectile = BulletFactory.GetAxeMeleeBum(Model.RuntimeId);
            // The spawn point sits Offset (1 unit) behind the view along its forward, and the bump
            // takes the view's rotation.
            axeMeleeProjectile.transform.position = this.View.transform.position - Offset * View.transform.forward;
            axeMeleeProjectile.transform.rotation = this.View.transform.rotation;

            // Distance adds PlayerRadius to MaxRange, so MaxRange 2 gives 2.4. Offset is passed
            // along with the spawn offset, and Data is the ShootData current when the bump spawns.
            var bulletData = new MeleeBumpData()
            {
                Damage = Model.DamagePerShot,
                Distance = Model.MaxRange + PlayerRadius,
                Direction = axeMeleeProjectile.transform.forward,
                HitAngle = Model.HitAngle,
                Offset = Offset,
                Data = ShootData
            };
            axeMeleeProjectile.Shoot(bulletData);
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (_dealDamage && Time.realtimeSinceStartup > _timeToHit)
            {
                // Cleared before spawning, so each scheduled hit produces one bump.
                _dealDamage = false;
                ShootProjectile(_holder, _enhancedFactor);
            }
        }
    }
}
