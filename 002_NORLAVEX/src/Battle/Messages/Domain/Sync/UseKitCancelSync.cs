/*
 * Sync message with a player id for ISyncId, a kit runtime id and a KitType; Clear resets both ids
 * to -1 but leaves Type.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UseKitCancelSync : Message, IMessageSync, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			PlayerId = -1;
			RuntimeId = -1;
		}
		public int PlayerId { get; set; }
		public int RuntimeId { get; set; }
		public KitType Type { get; set; }
	}
}
