/*
 * Sync message carrying a list of scene object models. The list starts empty and clearing empties
 * it in place, though the public setter can replace it.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.SceneObjects;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class SceneObjectSpawnSync : global::NORLAVEX.Battle.Messages.Domain.Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public SceneObjectSpawnSync()
		{
			SceneObjects = new List<SceneObjectModel>();
		}
		
		public List<SceneObjectModel> SceneObjects { get; set; }
		public override void Clear()
		{
			base.Clear();
			SceneObjects.Clear();
		}
	}
}
