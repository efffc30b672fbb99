/*
 * Converts a chosen position into integer spawn-point coordinates on the protocol SelectPosition
 * message and sends it reliably and in order.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public sealed class SelectPositionNotifyHandler : NotifyHandler<SelectPositionNotify, Torderia.Messaging.Protocol.SelectPosition>
    {
        public SelectPositionNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(SelectPositionNotify message)
        {
            var netMessage = GetMessage();
            // Mathf.RoundToInt rounds to the nearest integer, and exact halves go to the even
            // neighbour: 2.5 becomes 2, 3.5 becomes 4 and 7.4 becomes 7.
            netMessage.SpawnPointX = Mathf.RoundToInt(message.Position.x);
            // The position's z, not y, fills SpawnPointY, so the y component is never sent.
            netMessage.SpawnPointY = Mathf.RoundToInt(message.Position.z);
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
