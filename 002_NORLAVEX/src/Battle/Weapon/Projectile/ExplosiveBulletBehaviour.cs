/*
 * Explosive bullet that either homes on a target or flies in a fixed direction, and explodes when
 * it hits something or leaves its range. The explosion moves the explosion particle to the bullet
 * and plays it sized by the radius. It then gives area damage to each solid Player-layer collider
 * inside that radius, except the collider that was hit directly. Shoot must run before any
 * explosion, because it sets the radius and the area damage that Exploded and CalculateDamage
 * read.
 */
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public class ExplosiveBulletBehaviour : RangeProjectileBehaviour<ExplosiveBulletBehaviour>
    {
        #region Fields

        private float _radius;
        private float _aoeDamage;
        private float _minDamageFactor;

        /// <summary>
        /// Upper end of the factor range that CalculateDamage interpolates toward; _minDamageFactor
        /// is never assigned, so it keeps its default of 0.
        /// </summary>
        private float _maxDamageFactor = 0.3f;

        /// <summary>
        /// Reusable overlap buffer; OverlapSphereNonAlloc fills at most 500 colliders, and any
        /// beyond that are not reported.
        /// </summary>
        private Collider[] _explosiveTargets = new Collider[500];

        [JetBrains.Annotations.UsedImplicitly] [SerializeField]
        private ParticleSystem _trailParticles;

        [JetBrains.Annotations.UsedImplicitly] [SerializeField]
        private ExplosiveParticle _explosiveParticle;

        #endregion

        #region ExplosiveBulletBehaviour members

        public void Shoot(ExplosionBulletData data)
        {
            base.Shoot(data);

            // A target takes priority over Direction, and IgnoreTarget only matters when there is
            // no target.
            if (data.Target != null)
            {
                SetTarget(data.Target, data.Speed);
            }
            else
            {
                SetDirection(data.Direction, data.Speed, data.IgnoreTarget);
            }

            _trailParticles.Play();
            // Set after the flight setup, so an explosion before the first Shoot uses a radius and
            // damage of 0.
            _radius = data.Radius;
            _aoeDamage = data.AoeDamage;
        }

        protected override void OnInit()
        {
        }
        
        protected override void OnOutOfRange()
        {
            // Explodes at the current position before the base ends the flight.
            Exploded();
            base.OnOutOfRange();
        }

        protected override void OnRemoveObject()
        {
            // Returns this bullet to its pool instead of running the base removal, so the base
            // steps that stop the explosion particles and hide the model do not run here.
            Pool.PutBack(this);
        }

        protected override void OnDestroyBullet()
        {
            base.OnDestroyBullet();
            // Runs after the base has shown the explosion particles and hidden the model, so the
            // trail stops together with the flight.
            _trailParticles.Stop();
        }

        protected override void OnHit(Collider other)
        {
            // Passes the hit collider in so that Exploded leaves it out; that collider gets direct
            // damage from base.OnHit instead.
            Exploded(other.transform);
            base.OnHit(other);
        }

        private void Exploded(Transform target = null)
        {
            _explosiveParticle.transform.position = transform.position;
            _explosiveParticle.Play(_radius);
            // The mask is looked up by layer name on every explosion, and only the Player layer is
            // searched.
            var layerMask = LayerMask.GetMask("Player");
            int size = Physics.OverlapSphereNonAlloc(transform.position, _radius, _explosiveTargets, layerMask);
            for (int i = 0; i < size; i++)
            {
                var item = _explosiveTargets[i];
                // Trigger colliders are skipped, so only solid bodies take area damage.
                if (item.isTrigger)
                {
                    continue;
                }

                if (target == item.transform)
                {
                    continue;
                }

                CalculateDamage(item.transform);
            }
        }

        /// <summary>
        /// Scales _aoeDamage by a factor that is interpolated from the distance to the
        /// target over _radius. Lerp clamps its last argument to the range 0 to 1.
        /// </summary>
        public void CalculateDamage(Transform target)
        {
            if (target == null)
            {
                return;
            }

            // Measured between the two pivots, not to the collider surface, so a body that touches
            // the sphere can be farther away than _radius.
            var dist = (transform.position - target.position).magnitude;

            var damageFactor = Mathf.Lerp(
                _minDamageFactor,
                _maxDamageFactor,
                dist / _radius);

            // The damage factor is passed along with _aoeDamage, and DealDamage combines them.
            DealDamage(target, _aoeDamage, damageFactor);
        }

        /// <summary>
        /// Lets a caller supply the explosion particle in place of the one assigned in the
        /// inspector.
        /// </summary>
        public void AppllyParticle(ExplosiveParticle particle)
        {
            _explosiveParticle = particle;
        }

        #endregion
    }
}
