/*
 * Sync message describing a spawned interactive object by position, rotation, design id, runtime
 * id and health. Clearing sets the design id, runtime id and health to -1 but leaves position and
 * rotation as they were.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public class InteractiveSpawnSync : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public InteractiveSpawnSync()
		{
		}
		
		public Vector3 Position { get; set; }
		public Vector3 Rotation { get; set; }
		public int DesignId { get; set; }
		public int RuntimeId { get; set; }
		public int CurrentHealth { get; set; }
		
		public override void Clear()
		{
			base.Clear();
			
			DesignId = -1;
			RuntimeId = -1;
			CurrentHealth = -1;
		}
	}
}
