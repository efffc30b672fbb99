/*
 * Notify message carrying the unit controller that began reloading; clearing nulls it after the
 * base reset.
 */
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class ReloadWeaponBeginNotify : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			UnitController = null;
		}
		public IUnitController UnitController { get; set; }
	}
}
