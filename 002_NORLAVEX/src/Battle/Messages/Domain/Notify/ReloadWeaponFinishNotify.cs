/*
 * Notify message carrying a unit controller and an ammo count; after the base reset, clearing sets
 * them to null and -1.
 */
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class ReloadWeaponFinishNotify : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			AmmoCount = -1;
			UnitController = null;
		}
		public int AmmoCount { get; set; }
		public IUnitController UnitController { get; set; }
	}
}
