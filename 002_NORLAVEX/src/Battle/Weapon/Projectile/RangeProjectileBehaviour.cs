/*
 * Base for ranged projectiles that move themselves in FixedUpdate instead of using rigidbody
 * physics. Shoot records the start point, the squared range and the hit radius, and turns the
 * projectile on; a subclass then calls SetTarget or SetDirection. Each physics step moves the
 * projectile, shows its model once it is far enough from the start, ends the flight when it is out
 * of range, and checks for colliders ahead. A layer 11 collider goes to OnColliderhit, which
 * checks line of sight and whether that collider may be damaged. Any other solid collider ends the
 * flight. Ending the flight plays the explosion particles and clears _active.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Destroyable.Impl;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public abstract class RangeProjectileBehaviour<T> : ProjectileBehaviour<T>
        where T : RangeProjectileBehaviour<T>
    {
        /// <summary>
        /// Compared with a squared distance, so the model appears after about 1.34 units of travel.
        /// </summary>
        private const float DistanceToShowBullet = 1.8f;
        
        #region Fields

        /// <summary>
        /// Holds up to 5 colliders per step; any extra overlaps in the same step are not reported.
        /// </summary>
        private Collider[] _targets = new Collider[5];
        private RaycastHit[] _raycastHits = new RaycastHit[5];
        /// <summary>
        /// Replaced in Shoot by data.BulletRadius.
        /// </summary>
        private float _radiusHit = 0.1f;

        [JetBrains.Annotations.UsedImplicitly] [SerializeField]
        private GameObject _bullet;

        [JetBrains.Annotations.UsedImplicitly] [SerializeField]
        private ParticleSystem _explosionParticles;

        private Vector3 _startPosition;
        private float _distanceToDestroy;
        private bool _active;
        private Vector3 _direction;
        private float _speed;
        private IDestroyableController _target;
        private bool _targetIgnore;

        #endregion

        #region RangeProjectileBehaviour members

        /// <summary>
        /// Puts the given model under _bullet with a zeroed local pose, so it moves and turns with
        /// the projectile.
        /// </summary>
        public void ApplyBullet(GameObject bullet)
        {
            bullet.transform.parent = _bullet.transform;
            bullet.transform.localPosition = Vector3.zero;
            bullet.transform.localEulerAngles = Vector3.zero;
        }

        protected override void Shoot(Domain.ProjectileData data)
        {
            base.Shoot(data);
            // Moves the explosion particles back to the center, since each flight reuses the same
            // pooled object.
            _explosionParticles.transform.localPosition = Vector3.zero;
            _startPosition = transform.position;
            _active = true;
            // Stored squared so it can be compared with SqrMagnitude; a Distance of 10 is stored
            // as 100.
            _distanceToDestroy = (data.Distance * data.Distance);
            _radiusHit = data.BulletRadius;
        }

        protected override void OnRemoveObject()
        {
            _explosionParticles.Stop();
            _explosionParticles.gameObject.SetActive(false);
            _bullet.gameObject.SetActive(false);
        }

        protected void SetTarget(IDestroyableController target, float speed)
        {
            _target = target;
            _speed = speed;
            _targetIgnore = false;
            _direction = (_target.DestroyableView.Transform.position - transform.position).normalized;
            // The y part is zeroed after normalizing, so the projectile stays level;
            // transform.forward then turns it to face the target.
            _direction.y = 0;
            transform.forward = _direction;
        }

        protected void SetDirection(Vector3 direction, float speed, bool targetIgnore)
        {
            _direction = direction;
            transform.forward = _direction;
            _speed = speed;
            // Clearing the target stops OnFixedUpdate from steering, so the projectile keeps this
            // direction.
            _target = null;
            _targetIgnore = targetIgnore;
        }

        protected virtual void OnHit(Collider other)
        {
            DealDamage(other.transform, Damage, 0f);
            // A zero direction means later steps add no offset, so the projectile stays where the
            // hit happened.
            _direction = Vector3.zero;
            DestroyBullet();
        }

        protected virtual void OnOutOfRange()
        {
            _direction = Vector3.zero;
            DestroyBullet();
        }

        protected override void OnDestroyBullet()
        {
            _explosionParticles.gameObject.SetActive(true);
            _explosionParticles.Play();
            _active = false;
            _bullet.gameObject.SetActive(false);
        }

        protected override void OnFixedUpdate()
        {
            base.OnFixedUpdate();

            if (!_active)
            {
                return;
            }

            // Turns toward a live target on each step. If the target has died, the last direction
            // is kept and the projectile flies straight on.
            if (_target != null && _target.DestroyableModel.IsAlive)
            {
                _direction = (_target.DestroyableView.Transform.position - transform.position).normalized;
                _direction.y = 0;

                if (!_target.DestroyableModel.IsAlive)
                {
                    _target = null;
                    OnOutOfRange();
                }
            }

            // Distance moved in one step; a speed of 20 with a fixed step of 0.02 s gives 0.4
            // units.
            var offset = _direction * Time.fixedDeltaTime * _speed;
            var pos = offset + transform.position;
            transform.position = pos;

            var sizeColliders = 0;
            // One more step ahead, so the sweep runs from the current position to where the next
            // step will end.
            Vector3 colliderDetectorPosition = transform.position + offset;
            var sqrDist = Vector3.SqrMagnitude(transform.position - _startPosition);
            
            if (!_bullet.activeSelf && sqrDist >= DistanceToShowBullet)
            {
                _bullet.SetActive(true);
            }

            // This does not return: the sweep below still runs, but the loop skips every collider
            // once _active is false.
            if (sqrDist >= _distanceToDestroy)
            {
                OnOutOfRange();
            }

            // The left side works out to -2 × offset, so the test passes when one step is shorter
            // than 0.05 units, for example when the projectile is stopped. A sphere is then used,
            // because the capsule would have almost no length.
            if ((transform.position - offset - colliderDetectorPosition).sqrMagnitude < 0.01f)
            {
                sizeColliders = Physics.OverlapSphereNonAlloc(
                    transform.position, 
                    _radiusHit, 
                    _targets,
                     (int) PlayerAndSkritingMask);
            }
            else
            {
                sizeColliders = Physics.OverlapCapsuleNonAlloc(
                    transform.position,
                    colliderDetectorPosition,
                    _radiusHit,
                    _targets,
                    (int) PlayerAndSkritingMask);
            }

            for (var i = 0; i < sizeColliders; i++)
            {
                // Skips the shooter's own body, trigger colliders, and every collider after the
                // flight has ended earlier in this loop.
                if (_targets[i].transform == WeaponHolder.DestroyableView.Transform ||
                    _active == false || 
                    _targets[i].isTrigger)
                {
                    continue;
                }

                // Layer 11 colliders are treated as bodies that can be hit; any other solid
                // collider in the mask ends the flight.
                if (_targets[i].gameObject.layer == 11)
                {
                    OnColliderhit(_targets[i]);
                }
                else
                {
                    OnOutOfRange();
                }
            }
        }

        private void OnColliderhit(Collider other)
        {
            var distance = Vector3.Distance(transform.position, other.transform.position);
            // Casts from the projectile toward the collider's pivot, no farther than that
            // distance, to find what lies in between.
            Ray ray = new Ray(transform.position, other.transform.position - transform.position);
            var hitSize = Physics.RaycastNonAlloc(ray, _raycastHits, distance, (int) PlayerAndSkritingMask);
            if (hitSize > 0)
            {
                var nearest = -1;
                for (var i = 0; i < hitSize; i++)
                {
                    RaycastHit hitt = _raycastHits[i];
                    if (hitt.collider.isTrigger)
                    {
                        continue;
                    }

                    // RaycastNonAlloc does not sort its results, so this scan keeps the nearest
                    // hit that is not a trigger.
                    if (nearest < 0 || hitt.distance < _raycastHits[nearest].distance)
                    {
                        nearest = i;
                    }
                }

                // If the nearest hit is on layer 9, the flight ends and nothing is damaged.
                if (nearest >= 0 && _raycastHits[nearest].collider.gameObject.layer == 9)
                {
                    OnOutOfRange();
                    return;
                }
            }
            // With the ignore flag set, the first layer 11 body reached is damaged, whoever it is.
            if (_targetIgnore == true)
            {
                OnHit(other);
                return;
            }

            // A projectile with neither a target nor the ignore flag passes through layer 11
            // bodies.
            if (_target == null)
            {
                return;
            }

            // A homing projectile damages only its own target and passes through other bodies.
            if (other.transform == _target.DestroyableView.Transform)
            {
                OnHit(other);
            }
        }
        #endregion
    }
}
