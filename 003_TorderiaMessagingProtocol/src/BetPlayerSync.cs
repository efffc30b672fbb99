/*
 * Pairs a player id with a target id, sent as two ints in that order; the reader must take
 * PlayerId before TargetId.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BetPlayerSync : NetMessage
	{
		public override MessageId Id => MessageId.BetPlayerSync;

		public int PlayerId { get; set; }
		public int TargetId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(TargetId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			TargetId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			TargetId = 0;
		}
	}
}
