/*
 * Sends a protocol Suicide message for each SuicideNotify. No fields are copied from the notify,
 * and delivery is reliable and ordered.
 */
using LiteNetLib;
using SendOptions = LiteNetLib.DeliveryMethod;
using Torderia.Messaging.Protocol;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Network.Handlers;

namespace NORLAVEX.Battle.Network.LiteNet.Notify
{
	public sealed class SuicideNotifyHandler : NotifyHandler<SuicideNotify, Torderia.Messaging.Protocol.Suicide>
	{
		public SuicideNotifyHandler(NetClient client) : base(client) { }

		public override void Handle(SuicideNotify message)
		{
			var netMessage = GetMessage();
			Send(netMessage, SendOptions.ReliableOrdered);
		}
	}
}
