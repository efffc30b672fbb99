/*
 * Converts a SpectatePlayerNotify into the protocol SpectatePlayer message by copying its
 * TargetId, then sends it through the base Send with reliable, ordered delivery.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class SpectatePlayerNotifyHandler : NotifyHandler<SpectatePlayerNotify, SpectatePlayer>
    {
        public SpectatePlayerNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(SpectatePlayerNotify message)
        {
            var netMessage = GetMessage();
            netMessage.TargetId = message.TargetId;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
