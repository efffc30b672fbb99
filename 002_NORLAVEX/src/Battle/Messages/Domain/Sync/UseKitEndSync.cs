/*
 * Sync message with a player id for ISyncId, a kit runtime id and a KitType; Clear resets both ids
 * to -1 but leaves Type.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Synced;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class UseKitEndSync : Message, IMessageSync, ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			RuntimeId = -1;
			PlayerId = -1;
		}
		public int RuntimeId { get; set; }
		public int PlayerId { get; set; }
		public KitType Type { get; set; }
	}
}
