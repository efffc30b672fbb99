/*
 * Maps a reload cancel onto the protocol ReloadWeaponEnd message, the same type the finish handler
 * uses, and sends it reliably and in order.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public sealed class ReloadWeaponCancelNotifyHandler : NotifyHandler<ReloadWeaponCancelNotify, Torderia.Messaging.Protocol.ReloadWeaponEnd>
    {
        public ReloadWeaponCancelNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(ReloadWeaponCancelNotify message)
        {
            var netMessage = GetMessage();
            // A fixed AmmoCount of 0 is what separates this message from a finished reload, which
            // carries the real count.
            netMessage.AmmoCount = 0;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
