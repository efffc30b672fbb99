/*
 * Abstract base payload that carries the damage, travel distance, hit radius and shoot data shared
 * by all projectile payloads.
 */
namespace NORLAVEX.Battle.Weapon.Projectile.Domain
{
    public abstract class ProjectileData
    {
        public float Damage { get; set; }
        public float Distance { get; set; }
        public float BulletRadius { get; set; }
        public WeaponShootData Data { get; set; }
    }
}
