/*
 * Sync message carrying weapon attributes along with a player id and a runtime id. Clearing sets
 * both ids to -1 and nulls the attributes.
 */
using NORLAVEX.Battle.Synced;
using Design.Model.Unity.Attributes;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UpdateWeaponAttributes : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, ISyncId
	{
		public int PlayerId { get; set; }
		public int RuntimeId { get; set; }
		public WeaponAttributes Attributes { get; set; }
		
		public override void Clear()
		{
			base.Clear();
			
			PlayerId = -1;
			RuntimeId = -1;
			Attributes = null;
		}
	}
}
