/*
 * Copies the TargetId of a protocol SpectatePlayerSync into the domain SpectatePlayerSync and
 * forwards it through the base Send. It is the incoming counterpart of
 * SpectatePlayerNotifyHandler's outgoing message.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using SpectatePlayerSync = NORLAVEX.Battle.Messages.Domain.Sync.SpectatePlayerSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class SpectatePlayerSyncHandler : SyncHandler<SpectatePlayerSync, Torderia.Messaging.Protocol.SpectatePlayerSync>
    {
        public SpectatePlayerSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SpectatePlayerSync networkMessage)
        {
            var message = GetMessage();
            message.TargetId = networkMessage.TargetId;
            Send(message);
        }
    }
}
