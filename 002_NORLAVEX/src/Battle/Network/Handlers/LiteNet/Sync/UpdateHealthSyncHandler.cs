/*
 * Publishes a server health update as a pooled UpdateHealthSync. The update carries the player id,
 * the new health and the server timestamp, with the player's destroyable looked up through the id
 * mapper.
 */
using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Sync
{
    /// <summary>
    /// Publishes a player's new health with the player's destroyable as the target.
    /// </summary>
    public sealed class UpdateHealthSyncHandler : SyncHandler<UpdateHealthSync, Torderia.Messaging.Protocol.UpdateHealthSync>
    {
        private readonly IdMapper<IDestroyableController> _idMapper;

        public UpdateHealthSyncHandler(IMessageSyncNotifier messageSyncNotifier, IdMapper<IDestroyableController> idMapper) : base(messageSyncNotifier)
        {
            _idMapper = idMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UpdateHealthSync networkMessage)
        {
            var msg = GetMessage();
            msg.PlayerId = networkMessage.PlayerId;
            msg.Health = networkMessage.Health;
            // The player id is used directly as the destroyable id, the same way
            // DealDamageSyncHandler resolves its shooter from PlayerId.
            msg.Target = _idMapper.GetItem(networkMessage.PlayerId);
            // The server timestamp, not a local time, becomes the message time.
            msg.Time = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
