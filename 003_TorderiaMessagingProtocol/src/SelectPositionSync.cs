/*
 * Pairs a player id with a Vector2 position; this differs from the two-int X and Y of
 * SelectPosition, so the two messages have different layouts.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class SelectPositionSync : NetMessage
	{
		public override MessageId Id => MessageId.SelectPositionSync;

		public int PlayerId { get; set; }
		public Vector2 Position { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(Position);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			Position = reader.ReadVector2();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			Position = Vector2.Zero;
		}
	}
}
