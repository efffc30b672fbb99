/*
 * On a protocol BattleFinishedSync, sends one UseKitCancelSync for every id held as a value in the
 * destroyable-controller IdMapper, each stamped with the battle-finish Timestamp.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class BattleFinishCancelKitHandler : SyncHandler<UseKitCancelSync, Torderia.Messaging.Protocol.BattleFinishedSync>
    {
        /// <summary>
        /// Maps destroyable controllers to ids. Its IdByItem values are the player ids that receive
        /// a cancel message.
        /// </summary>
        private readonly IdMapper<IDestroyableController> _idMapper;
        
        public BattleFinishCancelKitHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> idMapper) : base(messageSyncNotifier)
        {
            _idMapper = idMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleFinishedSync networkMessage)
        {
            // The loop takes a fresh message from GetMessage on each pass. When the mapper holds
            // no entries, no message is sent.
            foreach (var key in _idMapper.IdByItem.Values)
            {
                var message = GetMessage();
                message.PlayerId = key;
                message.Time = networkMessage.Timestamp;
                Send(message);
            }
        }
    }
}
