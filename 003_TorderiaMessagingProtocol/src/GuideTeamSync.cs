/*
 * Puts a player id in front of a Vector2 endpoint; the int is written first, so readers must take
 * PlayerId before the position.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class GuideTeamSync : NetMessage
	{
		public override MessageId Id => MessageId.GuideTeamSync;

		public int PlayerId { get; set; }
		public Vector2 Endpoint { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(Endpoint);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			Endpoint = reader.ReadVector2();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			Endpoint = Vector2.Zero;
		}
	}
}
