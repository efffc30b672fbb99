/*
 * Turns the server's shot broadcast into a pooled WeaponShootSync. It carries the shooter id, the
 * target resolved through the destroyable id mapper, and the direction and shooter position lifted
 * onto the world X-Z plane.
 */
using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes a player's shot with the target resolved from its id; an unknown target id gives
    /// a null Target.
    /// </summary>
    public sealed class WeaponShootSyncHandler : SyncHandler<WeaponShootSync, Torderia.Messaging.Protocol.WeaponShootSync>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public WeaponShootSyncHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> idMapper) : base(messageSyncNotifier)
        {
            _idMapper = idMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.WeaponShootSync networkMessage)
        {
            var msg = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            msg.Target = _idMapper.GetItem(networkMessage.TargetId);
            // Both the direction and the position map server X to world X and server Y to world Z
            // at height 0, so a direction of (0, 1) points along world +Z.
            msg.Direction = new Vector3(networkMessage.Direction.X, 0, networkMessage.Direction.Y);
            msg.ShooterPosition = new Vector3(networkMessage.Position.X, 0, networkMessage.Position.Y);
            // The server timestamp, not a local time, becomes the message time.
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
