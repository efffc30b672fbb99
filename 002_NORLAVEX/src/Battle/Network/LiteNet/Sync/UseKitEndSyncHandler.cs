/*
 * Reads the protocol UseKitEndSync and forwards a domain UseKitEndSync only when the use was not
 * canceled, copying the player, runtime id, type and timestamp.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UseKitEndSync = NORLAVEX.Battle.Messages.Domain.Sync.UseKitEndSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class UseKitEndSyncHandler : SyncHandler<UseKitEndSync, Torderia.Messaging.Protocol.UseKitEndSync>
    {
        public UseKitEndSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UseKitEndSync networkMessage)
        {
            // This check is the exact opposite of UseKitCancelSyncHandler's, so for any single
            // UseKitEndSync exactly one of the two handlers sends a domain message.
            if (!networkMessage.Canceled)
            {
                var message = GetMessage();
                message.PlayerId = networkMessage.PlayerId;
                message.RuntimeId = networkMessage.RuntimeId;
                message.Type = networkMessage.Type;
                message.Time = networkMessage.Timestamp;
                Send(message);
            }
        }
    }
}
