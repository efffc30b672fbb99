/*
 * Sends a player id and an order as ints, then an ImpactOf object and a SceneObjects group of
 * dropped objects.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol
{
	public class PlayerKilledSync : NetMessage
	{
		public override MessageId Id => MessageId.PlayerKilledSync;

		public int PlayerId { get; set; }
		public int Order { get; set; }
		/// <summary>
		/// The nested objects are get-only and reused; Serialize, Deserialize and Clear update them
		/// in place, after the two ints each time.
		/// </summary>
		public ImpactOf ImpactOf { get; } = new ImpactOf();
		public SceneObjects DroppedObjects { get; } = new SceneObjects();

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(Order);
			ImpactOf.Serialize(writer);
			DroppedObjects.Serialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			Order = reader.ReadInt();
			ImpactOf.Deserialize(reader);
			DroppedObjects.Deserialize(reader);
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			Order = 0;
			ImpactOf.Clear();
			DroppedObjects.Clear();
		}
	}
}
