/*
 * Sync message carrying a destroyable target, its health value and a player id for ISyncId.
 * Clearing nulls the target and sets both numbers to -1.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UpdateHealthSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			Target = null;
			Health = -1;
			PlayerId = -1;
		}
		public IDestroyableController Target { get; set; }
		public int Health { get; set; }
		
		public int PlayerId { get; set; }
	}
}
