/*
 * Pooled bullet. Shoot first lets the base store damage and shoot data, then either homes on a
 * target or flies in a given direction. When the bullet is removed, it puts itself back into its
 * Pool.
 */
using NORLAVEX.Pool;
using UnityEngine;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Weapon.Projectile.Domain;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public class DefaultBulletBehaviour : RangeProjectileBehaviour<DefaultBulletBehaviour>
    {
        public void Shoot(DefaultBulletData data)
        {
            base.Shoot(data);
            
            // A non-null target makes the bullet follow that target. Otherwise it flies along
            // Direction, and IgnoreTarget is passed through.
            if (data.Target != null)
            {
                SetTarget(data.Target, data.Speed);
            }
            else
            {
                SetDirection(data.Direction, data.Speed, data.IgnoreTarget);
            }
        }

        protected override void OnInit()
        {
          
        }
 
        protected override void OnRemoveObject()
        {
            // The base RemoveObject has already deactivated the GameObject before this runs.
            base.OnRemoveObject();

            // Pool must be assigned by whoever created the bullet; the instance is then reused on
            // a later Shoot.
            Pool.PutBack(this);
        }
    }
}
