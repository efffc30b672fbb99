/*
 * Turns the protocol BattleFinishedSync into a domain BattleFinishedSync, wrapping the results in
 * a new BattleFinishModel and logging the order and kills before the base Send.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using BattleFinishedSync = NORLAVEX.Battle.Messages.Domain.Sync.Prewarm.BattleFinishedSync;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleFinishedSyncHandler : SyncHandler<BattleFinishedSync, Torderia.Messaging.Protocol.BattleFinishedSync>
    {
        public BattleFinishedSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleFinishedSync networkMessage)
        {
            var message = GetMessage();
            // Two fields are renamed on the way: Damage becomes DealDamage and Time becomes
            // TimeInBattle. Kills, Order, Rating and Winner keep their names.
            var battleFinishModel = new BattleFinishModel
            {
                Kills = networkMessage.Kills,
                Order = networkMessage.Order,
                DealDamage = networkMessage.Damage,
                TimeInBattle = networkMessage.Time,
                Rating = networkMessage.Rating,
                Winner = networkMessage.Winner
            };
            // The log line shows Order before the kill count, so a message with Order 3 and Kills
            // 5 logs "Battle finish from server 3 Kills 5 ".
            Loging.LogService.Log(this, $"Battle finish from server {networkMessage.Order} Kills {networkMessage.Kills} ");
            message.BattleFinishModel = battleFinishModel;
            Send(message);
        }
    }
}
