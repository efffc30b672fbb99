/*
 * Sealed notify form of ShowEmoji, keeping its emoji id and its reset.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public sealed class ShowEmojiNotify : ShowEmoji, IMessageNotify
	{
		
	}
}
