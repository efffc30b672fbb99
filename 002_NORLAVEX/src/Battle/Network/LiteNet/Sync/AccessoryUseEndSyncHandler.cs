/*
 * Turns a network notice that an accessory use has ended into an AccessoryUseEndSync battle
 * message and sends it on. The shooter and the accessory are resolved from the ids in the notice.
 */
using LiteNetLib;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class AccessoryUseEndSyncHandler : SyncHandler<AccessoryUseEndSync, Torderia.Messaging.Protocol.UseAccessoryEndSync>
    {
        private IdMapper<IDestroyableController> _unitIdMapper;

        public AccessoryUseEndSyncHandler(IMessageSyncNotifier messageSyncNotifier,
            IdMapper<IDestroyableController> unitIdMapper) : base(messageSyncNotifier)
        {
            _unitIdMapper = unitIdMapper;
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.UseAccessoryEndSync networkMessage)
        {
            // A cancelled use sends no message at all, so listeners only hear about uses that
            // completed.
            if (networkMessage.Canceled) return;
            
            AccessoryUseEndSync msg = GetMessage();
            IUnitController shooter = _unitIdMapper.GetItem(networkMessage.PlayerId) as IUnitController;
            msg.Shooter = shooter;
            // If the player id maps to nothing, or to a destroyable that is not an
            // IUnitController, shooter is null and Accessory stays null too.
            msg.Accessory = shooter?.Inventory.Accessories.Get(a => a.RuntimeId == networkMessage.RuntimeId);
            // The 2D network position lands on the ground plane: X stays X, Y becomes Z, and
            // height is 0.
            msg.EndPoint = new Vector3(networkMessage.Position.X, 0, networkMessage.Position.Y);
            msg.Time = networkMessage.Timestamp;
            msg.RuntimeId = networkMessage.RuntimeId;
            msg.EndTime = networkMessage.Delay;
            Send(msg);
        }
    }
}
