/*
 * Publishes the landing position the server gave a player as a pooled SelectPositionSync, lifting
 * the server's ground coordinates into world space.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes the landing position the server gave a player.
    /// </summary>
    public sealed class SelectPositionSyncHandler : SyncHandler<SelectPositionSync, Torderia.Messaging.Protocol.SelectPositionSync>
    {
        public SelectPositionSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SelectPositionSync networkMessage)
        {
            var msg = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            // Server X and Y become world X and Z at height 0. For example, (12, 30) becomes (12,
            // 0, 30).
            msg.Position = new Vector3(networkMessage.Position.X, 0, networkMessage.Position.Y);
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
