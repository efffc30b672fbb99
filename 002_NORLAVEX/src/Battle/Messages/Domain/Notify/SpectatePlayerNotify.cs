/*
 * Notify form of the spectate message, inheriting its target id and its reset to -1.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class SpectatePlayerNotify : SpectatePlayerMessage, IMessageNotify
	{
	}
}
