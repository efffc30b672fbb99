/*
 * Carries one slot number as an int; the payload holds nothing else, and Clear resets it to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class SelectWeapon : NetMessage
	{
		public override MessageId Id => MessageId.SelectWeapon;

		public int Slot { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Slot);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Slot = reader.ReadInt();
		}

		protected override void OnClear()
		{
			Slot = 0;
		}
	}
}
