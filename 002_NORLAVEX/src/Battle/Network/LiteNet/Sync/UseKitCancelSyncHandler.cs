/*
 * Reads the protocol UseKitEndSync and forwards a domain UseKitCancelSync only for ended kit uses
 * that were canceled, copying the player, runtime id, type and timestamp.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class UseKitCancelSyncHandler : SyncHandler<UseKitCancelSync, Torderia.Messaging.Protocol.UseKitEndSync>
    {
        public UseKitCancelSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UseKitEndSync networkMessage)
        {
            // When Canceled is false, nothing is sent and UseKitEndSyncHandler covers the message
            // instead.
            if (networkMessage.Canceled)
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
