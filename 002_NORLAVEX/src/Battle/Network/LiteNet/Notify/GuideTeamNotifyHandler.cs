/*
 * Converts a domain GuideTeamNotify into the protocol GuideTeam message, whose Endpoint is built
 * from the notify's position, and sends it reliably but without ordering.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public sealed class GuideTeamNotifyHandler : NotifyHandler<GuideTeamNotify, Torderia.Messaging.Protocol.GuideTeam>
    {
        public GuideTeamNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(GuideTeamNotify message)
        {   
            var netMessage = GetMessage();
            // Only the x and y components of Position are read into the protocol Vector2, so any
            // other component never reaches the wire.
            netMessage.Endpoint = new Torderia.Messaging.Protocol.Dto.Simple.Vector2(message.Position.x, message.Position.y);
            // ReliableUnordered still resends lost packets, but this message may overtake or trail
            // other messages.
            Send(netMessage, SendOptions.ReliableUnordered);
        }
    }
}
