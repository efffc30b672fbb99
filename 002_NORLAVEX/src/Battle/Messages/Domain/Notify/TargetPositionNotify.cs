/*
 * Notify message carrying only a target id, reset to -1 on clear after the base reset.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class TargetPositionNotify : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageNotify, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			TargetId = -1;
		}
		public int TargetId { get; set; }
	}
}
