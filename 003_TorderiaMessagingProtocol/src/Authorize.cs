/*
 * Carries one character id string as the whole payload, written after the timestamp that
 * NetMessage.Serialize puts first.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class Authorize : NetMessage
	{
		public override MessageId Id => MessageId.Authorize;

		public string CharacterId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(CharacterId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			CharacterId = reader.ReadString();
		}

		protected override void OnClear()
		{
			CharacterId = null;
		}
	}
}
