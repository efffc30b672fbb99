/*
 * Names one target by integer id; the payload is that single int, and Clear sets it back to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BetPlayer : NetMessage
	{
		public override MessageId Id => MessageId.BetPlayer;

		public int TargetId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(TargetId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			TargetId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			TargetId = 0;
		}
	}
}
