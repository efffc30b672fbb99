/*
 * Turns a team-guide network message into a GuideTeamSync carrying the guiding player and the
 * marked point.
 */
using LiteNetLib;
using Torderia.Messaging;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public sealed class GuideTeamSyncHandler : SyncHandler<GuideTeamSync, Torderia.Messaging.Protocol.GuideTeamSync>
    {
        public GuideTeamSyncHandler(IMessageSyncNotifier messageSyncNotifier) : base(messageSyncNotifier)
        {
        }

        public override void Handle(NetPeer netPeer, Torderia.Messaging.Protocol.GuideTeamSync networkMessage)
        {
            GuideTeamSync res = GetMessage();
            // Unlike handlers that put network Y into world Z, the endpoint stays a 2D Vector2
            // with X and Y unchanged. No timestamp is copied.
            res.Position = new Vector2(networkMessage.Endpoint.X,networkMessage.Endpoint.Y);
            res.PlayerId = networkMessage.PlayerId;
            Send(res);
        }

    }

}
