using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.LiteNet;
using Torderia.Messaging.Protocol.Dto.Simple;
using SendOptions = LiteNetLib.DeliveryMethod;

namespace NORLAVEX.Battle.Network.Handlers.LiteNet.Notify
{
    /// <summary>
    /// Sends the local player's position on the ground plane: world x and z become the server's
    /// X and Y, and the body's yaw the rotation.
    /// </summary>
    public sealed class UpdatePositionNotifyHandler : NotifyHandler<UpdatePositionNotify, Torderia.Messaging.Protocol.UpdatePosition>
    {
        public UpdatePositionNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(UpdatePositionNotify message)
        {
            var netMessage = GetMessage();
            netMessage.Transform = new Transform(new Vector2(message.Position.x, message.Position.z), message.BodyRotation.y);
            netMessage.Velocity = new Vector2(message.Velocity.x, message.Velocity.z);
            // Sent sequenced: positions go out every sync interval, so a late one is dropped in
            // favour of the newer one.
            Send(netMessage, SendOptions.Sequenced);
        }
    }
}
