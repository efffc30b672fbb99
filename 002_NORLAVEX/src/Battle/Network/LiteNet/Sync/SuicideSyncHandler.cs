/*
 * Forwards a domain SuicideSync, with no fields copied, whenever a protocol SuicideSync arrives.
 * It is the incoming counterpart of SuicideNotifyHandler.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using SuicideSync = NORLAVEX.Battle.Messages.Domain.Sync.SuicideSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class SuicideSyncHandler : SyncHandler<SuicideSync, Torderia.Messaging.Protocol.SuicideSync>
    {
        public SuicideSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SuicideSync networkMessage)
        {
            var message = GetMessage();
            Send(message);
        }
    }
}
