/*
 * Sync form of the spectate message, keeping its target id.
 */
using NORLAVEX.Battle.Messages.Domain.Base;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class SpectatePlayerSync : SpectatePlayerMessage, IMessageSync
	{
	}
}
