/*
 * Holds one damage event: the shooting controller, the weapon by runtime id, the hit target, the
 * hit type and two scaling factors. Clear resets the references, the id and the enhanced factor
 * before the instance is reused from the pool.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.Battle.Messages.Domain
{
    public class DealDamageMessage : Message
    {
        public IDestroyableController Shooter { get; set; }
        public int WeaponRuntimeId { get; set; }
        public IDestroyableController Target { get; set; }
        public float EnhancedFactor { get; set; }
        public HitType HitType { get; set; }
        public float DamageFactor { get; set; }

        public override void Clear()
        {
            base.Clear();
            Shooter = null;
            WeaponRuntimeId = -1;
            Target = null;
            EnhancedFactor = 0f;
        }
    }
}
