/*
 * Maps a completed kit use onto the protocol UseKitEnd message with the notify's RuntimeId and
 * Type, then sends it reliably and in order.
 */
using System;
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class UseKitEndNotifyHandler : NotifyHandler<UseKitEndNotify, Torderia.Messaging.Protocol.UseKitEnd>
    {
        public UseKitEndNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(UseKitEndNotify message)
        {
            var netMessage = GetMessage();
            netMessage.RuntimeId = message.RuntimeId;
            // Canceled is not assigned here, so it keeps whatever value the message from
            // GetMessage already holds.
            netMessage.Type = message.Type;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
