/*
 * Turns a safe zone announcement into a SafezoneAnnounceSync holding when it becomes active and
 * two SafezoneArea values, source and destination. Each area is rebuilt from a network center and
 * radius.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using NORLAVEX.Battle.Safezone;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class SafezoneAnnounceSyncHandler : SyncHandler<SafezoneAnnounceSync, Torderia.Messaging.Protocol.SafezoneAnnounceSync>
    {
        public SafezoneAnnounceSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SafezoneAnnounceSync networkMessage)
        {
            SafezoneAnnounceSync res     = GetMessage();
            res.ActiveIn                 = networkMessage.ActiveIn;
            // Center is passed to SafezoneArea as received, without the X/Y to X/Z remapping other
            // handlers apply.
            res.Dst                      = new SafezoneArea(networkMessage.Dst.Center, networkMessage.Dst.Radius);
            res.Src                      = new SafezoneArea(networkMessage.Src.Center, networkMessage.Src.Radius);
            Send(res);
        }
    }
}
