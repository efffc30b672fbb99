/*
 * Pairs a player id with a team id, written and read as two ints in that fixed order, both reset
 * to 0 by Clear.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
	public class BetTeamSync : NetMessage
	{
		public override MessageId Id => MessageId.BetTeamSync;

		public int PlayerId { get; set; }
		public int TeamId { get; set; }

		protected override void OnSerialize(TinyNetWriter writer)
		{
			writer.Write(PlayerId);
			writer.Write(TeamId);
		}

		protected override void OnDeserialize(TinyNetReader reader)
		{
			PlayerId = reader.ReadInt();
			TeamId = reader.ReadInt();
		}

		protected override void OnClear()
		{
			PlayerId = 0;
			TeamId = 0;
		}
	}
}
