/*
 * Turns the server's damage result into a pooled domain DealDamageSync and publishes it through
 * the sync notifier. The message carries both the raw ids and the destroyables resolved from them,
 * plus the hit type, the damage numbers and the impact type.
 */
using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes the server's damage result with shooter and target resolved from their ids. The
    /// weapon runtime id is not on the wire and stays unset.
    /// </summary>
    public sealed class DealDamageSyncHandler : SyncHandler<DealDamageSync, Torderia.Messaging.Protocol.DealDamageSync>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public DealDamageSyncHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> idMapper) : base(messageSyncNotifier)
        {
            _idMapper = idMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.DealDamageSync networkMessage)
        {
            var msg = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            msg.TargetId = networkMessage.TargetId;
            // The ids copied above stay on the message next to these resolved objects, so
            // listeners get both forms.
            msg.Shooter = _idMapper.GetItem(networkMessage.PlayerId);
            msg.Target = _idMapper.GetItem(networkMessage.TargetId);
            msg.EnhancedFactor = networkMessage.EnhancedFactor;
            // Critical wins when both flags are set. Scratch applies only without Critical, and
            // neither flag gives Standard. This reverses the two-flag encoding that
            // DealDamageNotifyHandler sends.
            msg.HitType = networkMessage.CriticalHit ? HitType.Critical
                : networkMessage.ScratchHit ? HitType.Scratch : HitType.Standard;
            msg.DamageAmount = networkMessage.DamageAmount;
            msg.HealthLeft = networkMessage.HealthLeft;
            msg.ImpactType = networkMessage.ImpactOf.ImpactType;
            // The server timestamp, not a local time, becomes the message time.
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
