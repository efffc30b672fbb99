/*
 * Sync message naming the player id it concerns through ISyncId; clearing sets it to -1.
 */
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public sealed class SuicideSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			this.PlayerId = -1;
		}
		public int PlayerId { get; set; }
	}
}
