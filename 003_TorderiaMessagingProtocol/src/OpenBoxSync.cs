/*
 * Pairs a player id with a runtime id as two ints; the order PlayerId then RuntimeId must match on
 * both write and read.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class OpenBoxSync : NetMessage
	{
		public override MessageId Id => MessageId.OpenBoxSync;

		public int PlayerId { get; set; }
		public int RuntimeId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(RuntimeId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			RuntimeId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			RuntimeId = 0;
		}
	}
}
