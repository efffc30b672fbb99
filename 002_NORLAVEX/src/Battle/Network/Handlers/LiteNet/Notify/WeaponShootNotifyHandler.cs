/*
 * Maps a local shot to the server's WeaponShoot message, turning the target into its runtime id
 * through the destroyable id mapper and flattening the direction onto the ground plane.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.LiteNet;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Notify
{
    /// <summary>
    /// Sends the local player's shot: the target's id (-1 without a target) and the direction on
    /// the ground plane.
    /// </summary>
    public sealed class WeaponShootNotifyHandler : NotifyHandler<WeaponShootNotify, Torderia.Messaging.Protocol.WeaponShoot>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public WeaponShootNotifyHandler(NetClient client, IdMapper<IDestroyableController> idMapper) : base(client)
        {
            _idMapper = idMapper;
        }

        public override void Handle(WeaponShootNotify message)
        {
            var netMessage = GetMessage();
            // GetId turns the destroyable into the numeric id the server uses for it.
            netMessage.TargetId = _idMapper.GetId(message.Target);
            // Only x and z are sent and y is dropped without renormalising, so (0.6, 0.2, 0.8)
            // goes out as (0.6, 0.8).
            netMessage.Direction = new Torderia.Messaging.Protocol.Dto.Simple.Vector2(message.Direction.x, message.Direction.z);
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
