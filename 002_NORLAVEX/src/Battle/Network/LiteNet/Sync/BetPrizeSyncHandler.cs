/*
 * Maps a bet prize network message into a BetPrizeSync holding the hard, soft and token amounts
 * plus material ids. It stamps the message with the network time, then sends it.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class BetPrizeSyncHandler : SyncHandler<BetPrizeSync, Torderia.Messaging.Protocol.BetPrizeSync>
    {
        public BetPrizeSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BetPrizeSync networkMessage)
        {
            BetPrizeSync msg     = GetMessage();
            msg.Hard = networkMessage.Hard;
            msg.Soft = networkMessage.Soft;
            msg.Tokens = networkMessage.Tokens;
            // AddRange appends, so the ids join whatever MaterialIds already holds on the message
            // returned by GetMessage.
            msg.MaterialIds.AddRange(networkMessage.MaterialIds);
            msg.Time     = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
