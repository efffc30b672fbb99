/*
 * Copies the PlayerId, RuntimeId, Type and Timestamp of a protocol UseKitBeginSync into the domain
 * UseKitBeginSync and forwards it. The Timestamp is renamed to Time on the way.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UseKitBeginSync = NORLAVEX.Battle.Messages.Domain.Sync.UseKitBeginSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class UseKitBeginSyncHandler : SyncHandler<UseKitBeginSync, Torderia.Messaging.Protocol.UseKitBeginSync>
    {
        public UseKitBeginSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UseKitBeginSync networkMessage)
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
