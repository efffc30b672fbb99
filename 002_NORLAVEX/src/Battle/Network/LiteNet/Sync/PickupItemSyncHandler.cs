/*
 * Builds a PickupItemSync from a pickup network message. It carries the player id, the timestamp
 * and two item lists converted by SceneObjectSpawnConverter.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Network.LiteNet.Converters;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class PickupItemSyncHandler : SyncHandler<PickupItemSync, Torderia.Messaging.Protocol.PickupItemSync>
    {
        private readonly SceneObjectSpawnConverter _converter;

        public PickupItemSyncHandler(
            IMessageSyncNotifier messageSyncNotifier,
            SceneObjectSpawnConverter converter) : base(messageSyncNotifier)
        {
            _converter = converter;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.PickupItemSync networkMessage)
        {
            PickupItemSync msg     = GetMessage();
            msg.PlayerId           = networkMessage.PlayerId;
            // The same converter fills both lists, picked objects into PickupItems and dropped
            // objects into DroppedItems, so items taken and items left behind travel in one
            // message.
            _converter.Convert(networkMessage.PickedObjects, msg.PickupItems);
            _converter.Convert(networkMessage.DroppedObjects, msg.DroppedItems);
            msg.Time               = networkMessage.Timestamp;
            Send(msg);
        }
    }
}
