/*
 * Sends a Vector2 position followed by two float timestamps.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class RestorePositionSync : NetMessage
	{
		public override MessageId Id => MessageId.RestorePositionSync;

		public Vector2 Position { get; set; }
		/// <summary>
		/// These floats are separate from the base Timestamp, so the wire order is base Timestamp,
		/// Position, PrevTimestamp, NextTimestamp.
		/// </summary>
		public float PrevTimestamp { get; set; }
		public float NextTimestamp { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Position);
			writer.Write(PrevTimestamp);
			writer.Write(NextTimestamp);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Position = reader.ReadVector2();
			PrevTimestamp = reader.ReadFloat();
			NextTimestamp = reader.ReadFloat();
		}

		protected override void OnClear()
		{
			Position = Vector2.Zero;
			PrevTimestamp = 0;
			NextTimestamp = 0;
		}
	}
}
