/*
 * Converts a domain BetPlayerNotify into the protocol BetPlayer message by copying its TargetId,
 * then passes it to the base Send with LiteNetLib's reliable, ordered delivery, so it is resent if
 * lost and kept in sequence.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class BetPlayerNotifyHandler : NotifyHandler<BetPlayerNotify, BetPlayer>
    {
        public BetPlayerNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(BetPlayerNotify message)
        {
            var netMessage = GetMessage();
            netMessage.TargetId = message.TargetId;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
