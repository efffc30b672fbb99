/*
 * Forwards a domain BattleStartedSync, with no fields copied, whenever a protocol
 * BattleStartedSync arrives. A debug log line records the handler is running first.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using Loging;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleStartedSyncHandler : SyncHandler<Messages.Domain.Sync.Prewarm.BattleStartedSync, Torderia.Messaging.Protocol.BattleStartedSync>
    {
        public BattleStartedSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleStartedSync networkMessage)
        {
            // nameof builds the text "BattleStartedSyncHandler.Handle", so the log line follows a
            // rename of the class or method.
            LogService.Log(this, LogType.Debug, nameof(BattleStartedSyncHandler) + "." + nameof(BattleStartedSyncHandler.Handle));
			var message = GetMessage();
            Send(message);
        }
    }
}
