/*
 * Reports a reload that ended with ammo loaded as a ReloadWeaponFinishSync, sharing the network
 * end message with the cancel handler.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class ReloadWeaponFinishSyncHandler : SyncHandler<ReloadWeaponFinishSync, Torderia.Messaging.Protocol.ReloadWeaponEndSync>
    {
        public ReloadWeaponFinishSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.ReloadWeaponEndSync networkMessage)
        {
            // A positive count means finished. A count of 0 goes to the cancel handler, and a
            // negative count would raise neither message.
            if (networkMessage.AmmoCount > 0)
            {
                ReloadWeaponFinishSync msg = GetMessage();
                msg.PlayerId = networkMessage.PlayerId;
                msg.Time = networkMessage.Timestamp;
                Send(msg);
            }
        }
    }
}
