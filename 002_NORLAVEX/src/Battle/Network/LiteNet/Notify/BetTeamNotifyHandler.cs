/*
 * Converts a domain BetTeamNotify into the protocol BetTeam message by copying its TeamId, then
 * passes it to the base Send with LiteNetLib's reliable, ordered delivery, so it is resent if lost
 * and kept in sequence.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class BetTeamNotifyHandler : NotifyHandler<BetTeamNotify, BetTeam>
    {
        public BetTeamNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(BetTeamNotify message)
        {
            var netMessage = GetMessage();
            netMessage.TeamId = message.TeamId;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
