/*
 * Copies the Safezone state of a protocol BattleRestoreSync into a domain SafezoneRestoreSync: its
 * existence flag, the ActiveAt, AnnounceTime and FinishAt values, and two circular areas. The
 * message is then forwarded through the base Send.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Safezone;

namespace NORLAVEX.Battle.Network.LiteNet.Sync.Prewarm
{
    public sealed class SafezoneRestoreSyncHandler : SyncHandler<SafezoneRestoreSync, Torderia.Messaging.Protocol.BattleRestoreSync>
    {
        public SafezoneRestoreSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier) { }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.BattleRestoreSync networkMessage)
        {
            var message = GetMessage();
            message.Exists = networkMessage.Safezone.Exists;
            message.ActiveAt = networkMessage.Safezone.ActiveAt;
            message.AnnounceTime = networkMessage.Safezone.AnnounceTime;
            message.FinishAt = networkMessage.Safezone.FinishAt;
            // Src and Dst are each rebuilt as a new SafezoneArea from the protocol's Center and
            // Radius of the matching field.
            message.Src = new SafezoneArea(networkMessage.Safezone.Src.Center, networkMessage.Safezone.Src.Radius);
            message.Dst = new SafezoneArea(networkMessage.Safezone.Dst.Center, networkMessage.Safezone.Dst.Radius);
            Send(message);
        }
    }
}
