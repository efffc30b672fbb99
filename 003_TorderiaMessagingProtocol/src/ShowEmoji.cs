/*
 * Carries one emoji value as an int, the only payload after the timestamp; Clear resets it to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ShowEmoji : NetMessage
	{
		public override MessageId Id => MessageId.ShowEmoji;

		public int Emoji { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Emoji);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Emoji = reader.ReadInt();
		}

		protected override void OnClear()
		{
			Emoji = 0;
		}
	}
}
