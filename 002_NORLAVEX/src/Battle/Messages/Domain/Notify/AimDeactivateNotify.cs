/*
 * Notify message carrying a MoveEffect and a flag for whether deactivation came after a shot.
 */
using NORLAVEX.Battle.Effects.Domain;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class AimDeactivateNotify : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		/// <summary>
		/// Resets only this class's two fields; base.Clear is not called here.
		/// </summary>
		public override void Clear()
		{
			MoveEffect = null;
			AfterShoot = false;
		}
		public MoveEffect MoveEffect { get; set; }
		public bool AfterShoot { get; set; }
	}
}
