/*
 * Notify message with a kit runtime id and a KitType; Clear resets only the id, to -1.
 */
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class UseKitCancelNotify : Message, IMessageNotify
	{
		public override void Clear()
		{
			base.Clear();
			
			RuntimeId = -1;
		}
		public int RuntimeId { get; set; }
		public KitType Type { get; set; }
	}
}
