/*
 * Has an empty payload, so only the timestamp from NetMessage.Serialize is sent; all three hooks
 * do nothing.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ReloadWeaponBegin : NetMessage
	{
		public override MessageId Id => MessageId.ReloadWeaponBegin;

		protected override void OnSerialize(TinyNetWriter writer)
		{
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
		}

		protected override void OnClear()
		{
		}
	}
}
