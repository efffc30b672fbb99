/*
 * Maps a finished reload onto the protocol ReloadWeaponEnd message with the notify's AmmoCount and
 * sends it reliably and in order. A cancel uses the same message type with AmmoCount 0.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class ReloadWeaponFinishNotifyHandler : NotifyHandler<ReloadWeaponFinishNotify, Torderia.Messaging.Protocol.ReloadWeaponEnd>
    {
        public ReloadWeaponFinishNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(ReloadWeaponFinishNotify message)
        {
            var netMessage = GetMessage();
            netMessage.AmmoCount = message.AmmoCount;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
