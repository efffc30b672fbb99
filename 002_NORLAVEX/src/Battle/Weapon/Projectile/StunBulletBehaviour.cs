/*
 * Stun bullet that always flies straight along the payload's direction, using its speed and ignore
 * flag, and puts itself back into its pool when removed.
 */
using NORLAVEX.Battle.Weapon.Projectile.Domain;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public class StunBulletBehaviour : RangeProjectileBehaviour<StunBulletBehaviour>
    {
        public void Shoot(StunBulletData data)
        {
            base.Shoot(data);
            SetDirection(data.Direction, data.Speed, data.IgnoreTarget);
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
