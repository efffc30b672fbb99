/*
 * Turns the protocol BattleRestoreSync into the domain BattleRestoreSync, carrying only its
 * Tokens, and logs a debug line before forwarding it through the base Send.
 */
using LiteNetLib;
using Loging;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using BattleRestoreSync = NORLAVEX.Battle.Messages.Domain.Sync.Prewarm.BattleRestoreSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleRestoreSyncHandler : SyncHandler<BattleRestoreSync, Torderia.Messaging.Protocol.BattleRestoreSync>
    {
        public BattleRestoreSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleRestoreSync networkMessage)
        {
			// The debug text is built with nameof and reads "BattleRestoreSyncHandler.Handle", so
			// it follows a rename of the class or method.
			LogService.Log(this, LogType.Debug, nameof(BattleRestoreSyncHandler) + "." + nameof(BattleRestoreSyncHandler.Handle));
			var message = GetMessage();
            message.Tokens = networkMessage.Tokens;
            Send(message);
        }
    }
}
