/*
 * Sync form of the position update that adds the player id for ISyncId, reset to -1 on clear.
 */
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UpdatePositionSync : UpdatePositionMessage, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, global::NORLAVEX.Battle.Synced.ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			PlayerId = -1;
		}
		public int PlayerId { get; set; }
	}
}
