/*
 * Pairs a player id with an emoji value as two ints; PlayerId is written first and must be read
 * first.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class ShowEmojiSync : NetMessage
	{
		public override MessageId Id => MessageId.ShowEmojiSync;

		public int PlayerId { get; set; }
		public int Emoji { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(Emoji);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			Emoji = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			Emoji = 0;
		}
	}
}
