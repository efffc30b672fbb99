using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// When the battle finishes, publishes a reload cancel for every id known to the destroyable
    /// mapper, so no reload stays running after the end.
    /// </summary>
    public sealed class BattleFinishCancelReloadHandler : SyncHandler<ReloadWeaponCancelSync, Torderia.Messaging.Protocol.BattleFinishedSync>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public BattleFinishCancelReloadHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> idMapper) : base(messageSyncNotifier)
        {
            _idMapper = idMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleFinishedSync networkMessage)
        {
            foreach (var id in _idMapper.IdByItem.Values)
            {
                var msg = GetMessage();
                msg.PlayerId = id;
                msg.Time = networkMessage.Timestamp;
                Send(msg);
            }
        }
    }
}
