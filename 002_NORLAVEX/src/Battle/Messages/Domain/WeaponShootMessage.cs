/*
 * Carries a shot's target controller and direction; Clear drops the target and zeroes the
 * direction before pooled reuse.
 */
using NORLAVEX.Battle.Destroyable;
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain
{
    public class WeaponShootMessage : Message
    {
        public IDestroyableController Target { get; set; }

        public Vector3 Direction { get; set; }

        public override void Clear()
        {
            base.Clear();
            Target = null;
            Direction = Vector3.zero;
        }
    }
}
