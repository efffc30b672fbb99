/*
 * Carries one team id as a single int; with no other fields, the payload is exactly that value.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BetTeam : NetMessage
	{
		public override MessageId Id => MessageId.BetTeam;

		public int TeamId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(TeamId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			TeamId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			TeamId = 0;
		}
	}
}
