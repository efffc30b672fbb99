/*
 * Turns a restore-position network message into a RestorePositionSync with a ground-plane position
 * and a duration.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class RestorePositionSyncHandler : SyncHandler<RestorePositionSync, Torderia.Messaging.Protocol.RestorePositionSync>
    {
        public RestorePositionSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.RestorePositionSync networkMessage)
        {
            RestorePositionSync msg  = GetMessage();
            // default here is 0, so network X and Y map to world X and Z.
            msg.Position             = new Vector3(networkMessage.Position.X, default, networkMessage.Position.Y);
            // Time holds the span between the two timestamps, not a point in time: prev 1000 and
            // next 1250 give 250.
            msg.Time                 = networkMessage.NextTimestamp - networkMessage.PrevTimestamp;
            Send(msg);
        }
    }
}
