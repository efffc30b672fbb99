/*
 * Sync message with a waiting time and tokens; unlike the await message, clearing sets the time to
 * -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync.Prewarm
{
	public sealed class BattleRestoreSync : Message, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage
	{
		public override void Clear()
		{
			base.Clear();
			
			WaitingTime = -1f;
			Tokens = 0;
		}
		public float WaitingTime { get; set; }
		public int Tokens { get; set; }
	}
}
