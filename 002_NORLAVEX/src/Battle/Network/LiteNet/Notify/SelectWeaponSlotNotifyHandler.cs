/*
 * Converts a SelectWeaponSlotNotify into the protocol SelectWeapon message by copying the Slot
 * value unchanged, then sends it through the base Send with reliable, ordered delivery.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
    public class SelectWeaponSlotNotifyHandler : NotifyHandler<SelectWeaponSlotNotify, Torderia.Messaging.Protocol.SelectWeapon>
    {
        public SelectWeaponSlotNotifyHandler(NetClient client) : base(client) { }

        public override void Handle(SelectWeaponSlotNotify message)
        {
            var netMessage = GetMessage();
            netMessage.Slot = message.Slot;
            Send(netMessage, SendOptions.ReliableOrdered);
        }
    }
}
