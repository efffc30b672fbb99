/*
 * Sends a player id followed by two SceneObjects groups, the picked objects and then the dropped
 * ones.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol
{
	public class PickupItemSync : NetMessage
	{
		public override MessageId Id => MessageId.PickupItemSync;

		public int PlayerId { get; set; }
		public SceneObjects PickedObjects { get; } = new SceneObjects();
		public SceneObjects DroppedObjects { get; } = new SceneObjects();

		/// <summary>
		/// Both groups share one type, so only their order tells them apart on the wire; swapping
		/// these calls here or in OnDeserialize swaps their contents.
		/// </summary>
		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			PickedObjects.Serialize(writer);
			DroppedObjects.Serialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			PickedObjects.Deserialize(reader);
			DroppedObjects.Deserialize(reader);
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			PickedObjects.Clear();
			DroppedObjects.Clear();
		}
	}
}
