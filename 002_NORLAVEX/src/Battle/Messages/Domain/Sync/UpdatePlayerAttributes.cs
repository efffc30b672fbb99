/*
 * Sync message carrying a player id through ISyncId and that unit's attribute set. Clearing sets
 * the id to -1 and drops the attributes.
 */
using NORLAVEX.Battle.Synced;
using NORLAVEX.Battle.Unit.Attributes;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UpdatePlayerAttributes : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			PlayerId = -1;
			Attributes = null;
		}
		public int PlayerId { get; set; }
		public UnitAttributes Attributes { get; set; }
	}
}
