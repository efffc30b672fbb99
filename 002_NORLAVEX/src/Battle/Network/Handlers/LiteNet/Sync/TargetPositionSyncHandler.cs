/*
 * Copies the target id, the reported position and the server timestamp into a pooled
 * TargetPositionSync and publishes it through the sync notifier.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes the position the server reports for a requested target.
    /// </summary>
    public sealed class TargetPositionSyncHandler : SyncHandler<TargetPositionSync, Torderia.Messaging.Protocol.TargetPositionSync>
    {
        public TargetPositionSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.TargetPositionSync networkMessage)
        {
            var msg = GetMessage();
            msg.TargetId = networkMessage.TargetId;
            // The position stays a Vector2 holding the server's X and Y as they are. Its Y is the
            // coordinate that other handlers place on world Z, so whoever puts it in the world has
            // to treat it that way.
            msg.Position = new Vector2(networkMessage.Position.X, networkMessage.Position.Y);
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
