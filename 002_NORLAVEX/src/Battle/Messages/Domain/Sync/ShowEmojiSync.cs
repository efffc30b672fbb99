/*
 * Sync form of ShowEmoji that adds the player id for ISyncId, which is reset to -1 along with the
 * emoji id.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public sealed class ShowEmojiSync : global::NORLAVEX.Battle.Messages.Domain.Base.ShowEmoji, global::NORLAVEX.Battle.Messages.Domain.IMessageSync, global::Torderia.Messaging.IMessage, global::NORLAVEX.Battle.Synced.ISyncId
	{
		public int PlayerId { get; set; }
		
		public override void Clear()
		{
			base.Clear();
			
			this.PlayerId = -1;
		}
	}
}
