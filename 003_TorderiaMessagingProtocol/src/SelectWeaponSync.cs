/*
 * Pairs a player id with a slot number, written and read as two ints in that order and both reset
 * to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class SelectWeaponSync : NetMessage
	{
		public override MessageId Id => MessageId.SelectWeaponSync;

		public int PlayerId { get; set; }
		public int Slot { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(Slot);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			Slot = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			Slot = 0;
		}
	}
}
