/*
 * Sync message carrying the battle finish model, which clearing sets to null after the base reset.
 */
using NORLAVEX.Battle.Domain;

namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class BattleFinishedSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			BattleFinishModel = null;
		}
		public BattleFinishModel BattleFinishModel { get; set; }
	}
}
