/*
 * Notify message carrying a MoveEffect; clearing nulls the reference after the base reset.
 */
using NORLAVEX.Battle.Effects.Domain;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class AimActivateNotify : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			MoveEffect = null;
		}
		public MoveEffect MoveEffect { get; set; }
	}
}
