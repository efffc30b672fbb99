/*
 * Converts a UseKitBeginNotify into the protocol UseKitBegin message by copying its RuntimeId and
 * Type, then sends it through the base Send with reliable, ordered delivery.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class UseKitBeginNotifyHandler : NotifyHandler<UseKitBeginNotify, Torderia.Messaging.Protocol.UseKitBegin>
    {
        public UseKitBeginNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(UseKitBeginNotify message)
        {
            var netMessage = GetMessage();
            netMessage.RuntimeId = message.RuntimeId;
            netMessage.Type = message.Type;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
