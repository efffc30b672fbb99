using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.LiteNet;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Notify
{
    /// <summary>
    /// Sends the end of an accessory use (a thrown grenade): its end point on the ground plane and
    /// its flight time as the delay. Only finished uses are sent, never cancels.
    /// </summary>
    public sealed class AccessoryUseEndNotifyHandler : NotifyHandler<AccessoryUseEndNotify, Torderia.Messaging.Protocol.UseAccessoryEnd>
    {
        public AccessoryUseEndNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(AccessoryUseEndNotify message)
        {
            var netMessage = GetMessage();
            netMessage.RuntimeId = message.RuntimeId;
            netMessage.Position = new Torderia.Messaging.Protocol.Dto.Simple.Vector2(message.EndPoint.x, message.EndPoint.z);
            netMessage.Canceled = false;
            netMessage.Delay = message.EndTime;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
