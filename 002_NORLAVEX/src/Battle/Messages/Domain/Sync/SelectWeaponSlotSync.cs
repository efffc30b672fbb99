/*
 * Sync form of weapon-slot selection, tagged with the player id through ISyncId; clearing sets the
 * id to -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class SelectWeaponSlotSync : global::NORLAVEX.Battle.Messages.Domain.SelectWeaponSlot, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, global::NORLAVEX.Battle.Synced.ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			PlayerId = -1;
		}
		public int PlayerId { get; set; }
	}
}
