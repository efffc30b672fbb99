/*
 * Signal with no payload; only the fact it fired matters.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class FacebookFirstConnectSignal : ISignalModel
	{
	}
}
