/*
 * Melee bump payload that adds a hit angle, a direction and an offset to the projectile fields
 * every payload shares.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Projectile.Domain
{
    public class MeleeBumpData : ProjectileData
    {
        public float HitAngle { get; set; }
        public Vector3 Direction { get; set; }
        public float Offset { get; set; }
    }
}
