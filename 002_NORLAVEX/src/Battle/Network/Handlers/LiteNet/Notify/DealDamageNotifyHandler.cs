using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.Weapon;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Notify
{
    /// <summary>
    /// Sends a hit by the local player: the target's id and ground position, the weapon and the
    /// damage factors; the hit type travels as the two critical and scratch flags.
    /// </summary>
    public sealed class DealDamageNotifyHandler : NotifyHandler<DealDamageNotify, Torderia.Messaging.Protocol.DealDamage>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public DealDamageNotifyHandler(NetClient client, IdMapper<IDestroyableController> idMapper) : base(client)
        {
            _idMapper = idMapper;
        }

        public override void Handle(DealDamageNotify message)
        {
            var netMessage = GetMessage();
            var targetPosition = message.Target.DestroyableView.Transform.position;
            netMessage.TargetId = _idMapper.GetId(message.Target);
            netMessage.TargetPosition = new Torderia.Messaging.Protocol.Dto.Simple.Vector2(targetPosition.x, targetPosition.z);
            netMessage.WeaponRuntimeId = message.WeaponRuntimeId;
            netMessage.DamageFactor = message.DamageFactor;
            netMessage.EnhancedFactor = message.EnhancedFactor;
            netMessage.CriticalHit = message.HitType == HitType.Critical;
            netMessage.ScratchHit = message.HitType == HitType.Scratch;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
