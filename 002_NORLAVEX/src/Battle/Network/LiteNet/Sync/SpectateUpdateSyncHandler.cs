/*
 * Builds a domain SpectateUpdateSync from a protocol one by writing each spectator entry into a
 * map keyed by PlayerId and copying the Timestamp, then forwards it.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using SpectateUpdateSync = NORLAVEX.Battle.Messages.Domain.Sync.SpectateUpdateSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class SpectateUpdateSyncHandler : SyncHandler<SpectateUpdateSync, Torderia.Messaging.Protocol.SpectateUpdateSync>
    {
        public SpectateUpdateSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SpectateUpdateSync networkMessage)
        {
            var message = GetMessage();
			foreach (var item in networkMessage.Spectators)
			{
				// The indexer overwrites, so a repeated PlayerId keeps the last count: entries (7,
				// 2) then (7, 3) leave Spectators[7] = 3. Keys already in the map are not cleared.
				message.Spectators[item.PlayerId] = item.Count;
			}
			message.Time = networkMessage.Timestamp;
            Send(message);
        }
    }
}
