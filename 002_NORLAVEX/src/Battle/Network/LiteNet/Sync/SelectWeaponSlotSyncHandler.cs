/*
 * Forwards a weapon selection as a SelectWeaponSlotSync with the player, the chosen slot number
 * and the timestamp, all copied unchanged. Any rules about slot numbers are left to whoever
 * consumes the message.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class SelectWeaponSlotSyncHandler : SyncHandler<SelectWeaponSlotSync, Torderia.Messaging.Protocol.SelectWeaponSync>
    {
        public SelectWeaponSlotSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SelectWeaponSync networkMessage)
        {
            SelectWeaponSlotSync swf = GetMessage();
            swf.PlayerId = networkMessage.PlayerId;
            swf.Slot = networkMessage.Slot;
            swf.Time = networkMessage.Timestamp;
            Send(swf);
        }
    }
}
