/*
 * Forwards the start of a weapon reload as a ReloadWeaponBeginSync with the reloading player and
 * the timestamp. Unlike the end of a reload, which two handlers split by ammo count, every begin
 * message is sent.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class ReloadWeaponBeginSyncHandler : SyncHandler<ReloadWeaponBeginSync, Torderia.Messaging.Protocol.ReloadWeaponBeginSync>
    {
        public ReloadWeaponBeginSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.ReloadWeaponBeginSync networkMessage)
        {
            ReloadWeaponBeginSync rwb = GetMessage();
            rwb.PlayerId = networkMessage.PlayerId;
            rwb.Time = networkMessage.Timestamp;
            Send(rwb);
        }
    }
}
