/*
 * Reads the same protocol BattleAwaitSync as BattleAwaitSyncHandler but passes only the remaining
 * wait, in seconds as a float, on to a domain BattleLoadedSync.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleLoadedSyncHandler : SyncHandler<BattleLoadedSync, Torderia.Messaging.Protocol.BattleAwaitSync>
    {
        public BattleLoadedSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleAwaitSync networkMessage)
        {
            var message = GetMessage();
            // TotalSeconds keeps fractions: a 45.25-second TimeSpan becomes 45.25f.
            message.WaitingTime = (float) networkMessage.TimeLeft.TotalSeconds;
            Send(message);
        }
    }
}
