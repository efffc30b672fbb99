/*
 * Sends a protocol ReloadWeaponBegin message on a ReloadWeaponBeginNotify. Nothing from the notify
 * is copied, so the message goes out with only what GetMessage supplies, reliably and in order.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class ReloadWeaponBeginNotifyHandler : NotifyHandler<ReloadWeaponBeginNotify, Torderia.Messaging.Protocol.ReloadWeaponBegin>
    {
        public ReloadWeaponBeginNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(ReloadWeaponBeginNotify message)
        {
            var netMessage = GetMessage();
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
