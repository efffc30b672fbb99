/*
 * Notify message carrying the unit controller that entered a bush; clearing nulls it after the
 * base reset.
 */
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public sealed class BushEnterNotify : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			UnitController = null;
		}
		public IUnitController UnitController { get; set; }
	}
}
