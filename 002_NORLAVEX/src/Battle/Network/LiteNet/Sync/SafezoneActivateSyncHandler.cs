/*
 * Forwards the activation of a safe zone as a SafezoneActivateSync carrying only FinishIn from the
 * network message. No area or timestamp is copied.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class SafezoneActivateSyncHandler : SyncHandler<SafezoneActivateSync, Torderia.Messaging.Protocol.SafezoneActivateSync>
    {
        public SafezoneActivateSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.SafezoneActivateSync networkMessage)
        {
            SafezoneActivateSync res = GetMessage();
            res.FinishIn = networkMessage.FinishIn;
            Send(res);
        }
    }
}
