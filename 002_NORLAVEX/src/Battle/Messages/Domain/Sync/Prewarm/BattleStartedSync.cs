/*
 * Sync message tagged with a player id through ISyncId and a restoring flag; clearing sets them to
 * -1 and false.
 */
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class BattleStartedSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, global::NORLAVEX.Battle.Synced.ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			PlayerId = -1;
			Restoring = false;
		}
		
		public int PlayerId { get; set; }
		public bool Restoring { get; set; }
	}
}
