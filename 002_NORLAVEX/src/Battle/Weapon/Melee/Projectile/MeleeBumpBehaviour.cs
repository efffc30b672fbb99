using NORLAVEX.Battle.Weapon.Projectile;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Melee.Projectile
{
    /// <summary>
    /// One melee strike: on Shoot it damages every non-trigger collider on the "Player" layer that
    /// lies within Offset + Distance of the spawn point and inside the HitAngle arc around
    /// Direction, except the holder, then plays out and returns to the pool.
    /// </summary>
    public class MeleeBumpBehaviour : ProjectileBehaviour<MeleeBumpBehaviour>
    {
        private readonly Collider[] _targets = new Collider[20];

        public void Shoot(MeleeBumpData data)
        {
            base.Shoot(data);
            if (data == null)
            {
                return;
            }

            var reach = data.Offset + data.Distance;
            var origin = transform.position;
            var count = Physics.OverlapSphereNonAlloc(origin, reach, _targets, LayerMask.GetMask("Player"));
            for (var i = 0; i < count; i++)
            {
                var target = _targets[i];
                if (target.isTrigger || WeaponHolder != null && target.transform == WeaponHolder.DestroyableView.Transform)
                {
                    continue;
                }

                var toTarget = target.transform.position - origin;
                toTarget.y = 0f;
                if (Vector3.Angle(data.Direction, toTarget) <= data.HitAngle / 2f)
                {
                    DealDamage(target.transform, data.Damage);
                }
            }

            DestroyBullet();
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemoveObject()
        {
            Pool.PutBack(this);
        }
    }
}
