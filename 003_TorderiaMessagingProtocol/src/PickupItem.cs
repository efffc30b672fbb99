/*
 * Sends a container id, a pickup type, a swap runtime id and a count-prefixed list of runtime ids.
 */
using System.Collections.Generic;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol
{
	public class PickupItem : NetMessage
	{
		public override MessageId Id => MessageId.PickupItem;

		public int ContainerId { get; set; }
		public PickupType RuntimeType { get; set; }
		public int SwapRuntimeId { get; set; }
		public List<int> RuntimeIds { get; } = new List<int>();

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(ContainerId);
			// The enum travels as one byte, so PickupType values must fit in 0 to 255; a larger
			// value is cut down by the cast and reads back as a different type.
			writer.Write((byte)RuntimeType);
			writer.Write(SwapRuntimeId);
			RuntimeIds.Serialize(writer);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			ContainerId = reader.ReadInt();
			RuntimeType = (PickupType)reader.ReadByte();
			SwapRuntimeId = reader.ReadInt();
			RuntimeIds.Deserialize(reader);
		}

		protected override void OnClear()
		{
			ContainerId = 0;
			RuntimeType = PickupType.None;
			SwapRuntimeId = 0;
			RuntimeIds.Clear();
		}
	}
}
