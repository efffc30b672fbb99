
/*
 * Notify form of the damage message that also resets EnhancedFactor to zero on clear.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class DealDamageNotify : global::NORLAVEX.Battle.Messages.Domain.DealDamageMessage, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			EnhancedFactor = 0f;
		}
	}
}
