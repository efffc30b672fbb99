/*
 * Carries one runtime id as an int, the only payload after the timestamp written by
 * NetMessage.Serialize.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class OpenBox : NetMessage
	{
		public override MessageId Id => MessageId.OpenBox;

		public int RuntimeId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(RuntimeId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			RuntimeId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			RuntimeId = 0;
		}
	}
}
