using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes another player's position, body yaw and velocity on the ground plane.
    /// </summary>
    public sealed class UpdatePositionSyncHandler : SyncHandler<UpdatePositionSync, Torderia.Messaging.Protocol.UpdatePositionSync>
    {
        public UpdatePositionSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UpdatePositionSync networkMessage)
        {
            var msg = GetMessage();
            var transform = networkMessage.Transform;
            msg.PlayerId = networkMessage.PlayerId;
            // The protocol X and Y become world X and Z; the rotation is the yaw about Y.
            msg.Position = new Vector3(transform.Position.X, 0, transform.Position.Y);
            msg.BodyRotation = new Vector3(0, transform.Rotation, 0);
            msg.Velocity = new Vector3(networkMessage.Velocity.X, 0, networkMessage.Velocity.Y);
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
