/*
 * Copies a player-bet network message into a BetPlayerSync obtained from the base handler and
 * sends it. The betting player, the target and the timestamp are copied field by field, with no
 * lookup or validation here.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class BetPlayerSyncHandler : SyncHandler<BetPlayerSync, Torderia.Messaging.Protocol.BetPlayerSync>
    {
        public BetPlayerSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BetPlayerSync networkMessage)
        {
            BetPlayerSync msg     = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            msg.TargetId = networkMessage.TargetId;
            msg.Time     = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
