/*
 * Sync form of the shoot message that adds the player id for ISyncId and the shooter's position,
 * reset to -1 and zero on clear.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class WeaponShootSync : WeaponShootMessage, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, global::NORLAVEX.Battle.Synced.ISyncId
	{
		public override void Clear()
		{
			base.Clear();
			
			PlayerId = -1;
			ShooterPosition = Vector3.zero;
		}
		public int PlayerId { get; set; }
		public Vector3 ShooterPosition { get; set; }
	}
}
