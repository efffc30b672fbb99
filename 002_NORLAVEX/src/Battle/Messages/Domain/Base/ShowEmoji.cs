/*
 * Message base carrying an emoji id, which is reset to -1 on clear.
 */
namespace NORLAVEX.Battle.Messages.Domain.Base
{
	public abstract class ShowEmoji : Message
	{
		public int EmojiId { get; set; }

		public override void Clear()
		{
			base.Clear();
			
			EmojiId = -1;
		}
	}
}
