/*
 * Converts a domain OpenBoxNotify into the protocol OpenBox message by copying its RuntimeId, then
 * sends it through the base Send with reliable, ordered delivery so it is never dropped or
 * reordered.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class OpenBoxNotifyHandler : NotifyHandler<OpenBoxNotify, Torderia.Messaging.Protocol.OpenBox>
    {
        public OpenBoxNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(OpenBoxNotify message)
        {
            var netMessage = GetMessage();
            netMessage.RuntimeId = message.RuntimeId;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
