/*
 * Sync message carrying a waiting time, which is reset to zero on clear.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class BattleLoadedSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			WaitingTime = 0f;
		}
		public float WaitingTime { get; set; }
	}
}
