/*
 * Sync message with a waiting time and a token count, both reset to zero on clear.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class BattleAwaitSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			WaitingTime = 0f;
			Tokens = 0;
		}
		public float WaitingTime { get; set; }
		public int Tokens { get; set; }
	}
}
