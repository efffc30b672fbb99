/*
 * Pooled grenade in flight: once a visual and a particle are attached, BeginUseAccessory loads the
 * throw and FixedTick advances it until EndTime, when Explode plays the particle and returns the
 * object to its pool. The _flying flag gates ticking, so a grenade that is idle or has landed
 * ignores ticks.
 */
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Pool;
using UnityEngine;

namespace NORLAVEX.Battle.Accessories.Behaviours
{
    /// <summary>
    /// Flies a grenade along the arc of its config: straight over the ground from StartPoint to
    /// EndPoint in EndTime seconds, rising with the 45° launch speed and falling with
    /// GravityAcceleration; at the end it plays the explosion over Radius and goes back to the pool.
    /// </summary>
    public class GrenadeBehaviour : MonoBehaviour, IGrenadeBehaviour, IItemPool<GrenadeBehaviour>
    {
        /// <summary>
        /// Scales Speed into the vertical part of the launch speed used in FixedTick.
        /// </summary>
        private const float Sin45 = 0.701f;

        private GrenadeBehaviourConfig _config;
        private ExplosiveParticle _particle;
        private GameObject _visual;
        private float _time;
        private bool _flying;

        public PoolItems<GrenadeBehaviour> Pool { get; set; }

        public BattleManager BattleManager { get; set; }

        public void ApplyVisual(GameObject visual)
        {
            _visual = visual;
            // Parenting without keeping the world position, then zeroing it, puts the visual on
            // the grenade so it moves with it.
            visual.transform.SetParent(transform, false);
            visual.transform.localPosition = Vector3.zero;
        }

        public void ApplyParticle(ExplosiveParticle particle)
        {
            _particle = particle;
        }

        public void BeginUseAccessory(IAccessoryBehaviourConfig config)
        {
            // The config must be a GrenadeBehaviourConfig; any other type throws an
            // InvalidCastException here.
            _config = (GrenadeBehaviourConfig)config;
            _time = 0f;
            _flying = true;
            transform.position = _config.StartPoint;
            if (_visual != null)
            {
                _visual.SetActive(true);
            }
        }

        public void FixedTick(float deltaTime)
        {
            if (!_flying)
            {
                return;
            }

            _time += deltaTime;
            if (_time >= _config.EndTime)
            {
                Explode();
                return;
            }

            var progress = _config.EndTime > 0f ? _time / _config.EndTime : 1f;
            var position = _config.StartPoint + (_config.EndPoint - _config.StartPoint) * progress;
            // Height is ballistic and replaces the interpolated y: with Speed 10,
            // GravityAcceleration 9.8 and _time 0.5 it is StartPoint.y + 3.505 minus 1.225, so
            // StartPoint.y + 2.28.
            position.y = _config.StartPoint.y + _config.Speed * Sin45 * _time
                         - 0.5f * _config.GravityAcceleration * _time * _time;
            transform.position = position;
        }

        public void Init()
        {
        }

        public void RemoveObject()
        {
            _flying = false;
            Pool.PutBack(this);
        }

        private void Explode()
        {
            _flying = false;
            transform.position = _config.EndPoint;
            if (_particle != null)
            {
                _particle.transform.position = _config.EndPoint;
                _particle.Play(_config.Radius);
                // Cleared so a reused grenade plays nothing unless a new particle is attached.
                _particle = null;
            }

            RemoveObject();
        }
    }
}
