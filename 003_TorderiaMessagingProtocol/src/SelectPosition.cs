/*
 * Sends a spawn point as two separate ints, X then Y, not as the Vector2 that SelectPositionSync
 * uses; Clear resets both to 0.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class SelectPosition : NetMessage
	{
		public override MessageId Id => MessageId.SelectPosition;

		public int SpawnPointX { get; set; }
		public int SpawnPointY { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(SpawnPointX);
			writer.Write(SpawnPointY);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			SpawnPointX = reader.ReadInt();
			SpawnPointY = reader.ReadInt();
		}

		protected override void OnClear()
		{
			SpawnPointX = 0;
			SpawnPointY = 0;
		}
	}
}
