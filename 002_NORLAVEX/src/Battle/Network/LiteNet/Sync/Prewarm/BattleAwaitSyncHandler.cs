/*
 * Turns the protocol BattleAwaitSync into the domain BattleAwaitSync, carrying the remaining wait
 * in seconds and the tokens, and forwards it through the base Send.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using BattleAwaitSync = NORLAVEX.Battle.Messages.Domain.Sync.Prewarm.BattleAwaitSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleAwaitSyncHandler : SyncHandler<BattleAwaitSync, Torderia.Messaging.Protocol.BattleAwaitSync>
    {
        public BattleAwaitSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleAwaitSync networkMessage)
        {
            var message = GetMessage();
            // TimeLeft.TotalSeconds is a double that includes fractions and is narrowed to float:
            // a wait of 1 minute 30.5 seconds becomes 90.5f.
            message.WaitingTime = (float) networkMessage.TimeLeft.TotalSeconds;
            message.Tokens = networkMessage.Tokens;
            Send(message);
        }
    }
}
