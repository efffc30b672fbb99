/*
 * Payloads for ranged bullets: the default one has a direction, a speed, an optional target and an
 * ignore-target flag. The explosion variant adds an area radius and area damage, and the stun
 * variant adds a stun time.
 */
using NORLAVEX.Battle.Destroyable;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Projectile.Domain
{
    public class DefaultBulletData : ProjectileData
    {
        public Vector3 Direction { get; set; }
        public float Speed { get; set; }
        public IDestroyableController Target { get; set; }
        public bool IgnoreTarget { get; set; }
    }

    public class ExplosionBulletData : DefaultBulletData
    {
        public float Radius { get; set; }
        public float AoeDamage { get; set; }
    }
    
    public class StunBulletData : DefaultBulletData
    {
        public float StunTime { get; set; }
    }
}
