/*
 * Reports a reload that ended without ammo as a ReloadWeaponCancelSync. It reads the same network
 * end message as ReloadWeaponFinishSyncHandler.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class ReloadWeaponCancelSyncHandler : SyncHandler<ReloadWeaponCancelSync, Torderia.Messaging.Protocol.ReloadWeaponEndSync>
    {
        public ReloadWeaponCancelSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.ReloadWeaponEndSync networkMessage)
        {
            // Only an ammo count of exactly 0 counts as a cancel; a count of 30, for example, is
            // left to the finish handler.
            if (networkMessage.AmmoCount == 0)
            {
                ReloadWeaponCancelSync msg = GetMessage();
                msg.PlayerId = networkMessage.PlayerId;
                msg.Time = networkMessage.Timestamp;
                Send(msg);
            }
        }
    }
}
