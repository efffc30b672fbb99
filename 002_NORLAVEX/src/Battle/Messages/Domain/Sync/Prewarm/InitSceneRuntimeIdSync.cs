/*
 * Sync message carrying a scene runtime id, reset to -1 on clear after the base reset.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public class InitSceneRuntimeIdSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			SceneRuntimeId = -1;
		}
		
		public int SceneRuntimeId { get; set; }
	}
}
