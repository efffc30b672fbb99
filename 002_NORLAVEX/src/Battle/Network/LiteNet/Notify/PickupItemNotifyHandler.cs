/*
 * Converts a domain PickupItemNotify into the protocol PickupItem message, carrying the picked
 * runtime ids, the container, the runtime type and the swap id, and sends it reliably and in
 * order.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class PickupItemNotifyHandler : NotifyHandler<PickupItemNotify, Torderia.Messaging.Protocol.PickupItem>
    {
        public PickupItemNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(PickupItemNotify message)
        {
            var netMessage = GetMessage();

            // AddRange appends instead of replacing, so the ids follow whatever RuntimeIds already
            // holds in the message returned by GetMessage.
            netMessage.RuntimeIds.AddRange(message.RuntimeIds);
            netMessage.ContainerId = message.ContainerId;
            netMessage.RuntimeType = message.RuntimeType;
            netMessage.SwapRuntimeId = message.SwapRuntimeId;

            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
