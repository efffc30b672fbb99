/*
 * Notify form of the shoot message that adds the shooting unit's controller, which clearing nulls
 * after the base reset.
 */
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class WeaponShootNotify : WeaponShootMessage, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			Shooter = null;
		}
		public IUnitController Shooter { get; set; }
	}
}
