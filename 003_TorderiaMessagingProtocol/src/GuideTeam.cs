/*
 * Carries one Vector2 endpoint as the whole payload; Clear resets it to Vector2.Zero so a reused
 * message holds no earlier endpoint.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
	public class GuideTeam : NetMessage
	{
		public override MessageId Id => MessageId.GuideTeam;

		public Vector2 Endpoint { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(Endpoint);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			Endpoint = reader.ReadVector2();
		}

		protected override void OnClear()
		{
			Endpoint = Vector2.Zero;
		}
	}
}
