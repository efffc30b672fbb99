/*
 * Forwards a box-opening network message as an OpenBoxSync holding only the runtime id of the box.
 * Neither player nor timestamp is carried over, so listeners identify the box by that id alone.
 */
using LiteNetLib;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class OpenBoxSyncHandler : SyncHandler<OpenBoxSync, Torderia.Messaging.Protocol.OpenBoxSync>
    {
        public OpenBoxSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.OpenBoxSync networkMessage)
        {
            OpenBoxSync msgt = GetMessage();
            msgt.RuntimeId = networkMessage.RuntimeId;
            Send(msgt);
        }
    }
}
