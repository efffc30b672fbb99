/*
 * Copies only the target id into a pooled protocol message and sends it through the client.
 */
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.LiteNet;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Notify
{
    /// <summary>
    /// Asks the server for the position of a target.
    /// </summary>
    public sealed class TargetPositionNotifyHandler : NotifyHandler<TargetPositionNotify, Torderia.Messaging.Protocol.TargetPosition>
    {
        public TargetPositionNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(TargetPositionNotify message)
        {
            var netMessage = GetMessage();
            netMessage.TargetId = message.TargetId;
            // Reliable ordered, unlike the sequenced position updates, so this request is not
            // dropped in favour of a newer one.
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
