/*
 * Copies the betting player, the chosen team id and the timestamp from a team-bet network message
 * into a BetTeamSync and sends it, one battle message per network message.
 */
using LiteNetLib;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class BetTeamSyncHandler : SyncHandler<BetTeamSync, Torderia.Messaging.Protocol.BetTeamSync>
    {
        public BetTeamSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BetTeamSync networkMessage)
        {
           var msg     = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            msg.TeamId = networkMessage.TeamId;
            msg.Time     = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
