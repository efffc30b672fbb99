/*
 * Sync message pairing a target id with a 2D position, reset to -1 and zero on clear.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class TargetPositionSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			TargetId = -1;
			Position = Vector2.zero;
		}
		public int TargetId { get; set; }
		public Vector2 Position { get; set; }
	}
}
