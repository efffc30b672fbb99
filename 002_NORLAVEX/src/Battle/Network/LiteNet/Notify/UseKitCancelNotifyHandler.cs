/*
 * Maps a kit-use cancel onto the protocol UseKitEnd message and sends it reliably and in order.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class UseKitCancelNotifyHandler : NotifyHandler<UseKitCancelNotify, Torderia.Messaging.Protocol.UseKitEnd>
    {
        public UseKitCancelNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(UseKitCancelNotify message)
        {
            var netMessage = GetMessage();
            netMessage.RuntimeId = message.RuntimeId;
            netMessage.Type = message.Type;
            // Canceled set to true is the only difference from UseKitEndNotifyHandler's message.
            // Setting the same flag on the incoming UseKitEndSync decides whether
            // UseKitCancelSyncHandler or UseKitEndSyncHandler forwards it.
            netMessage.Canceled = true;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
