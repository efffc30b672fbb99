/*
 * Sync form of a damage event that adds the computed amount, the remaining health, the target and
 * player ids and an impact type. Clear resets the numbers to -1 after the base reset.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class DealDamageSync : DealDamageMessage, IMessageSync, ISyncId
    {
        public int DamageAmount { get; set; }

        public int HealthLeft { get; set; }

        public int TargetId { get; set; }

        public int PlayerId { get; set; }

        public ImpactType ImpactType { get; set; }


        public override void Clear()
        {
            base.Clear();
            DamageAmount = -1;
            HealthLeft = -1;
            TargetId = -1;
            PlayerId = -1;
        }
    }
}
