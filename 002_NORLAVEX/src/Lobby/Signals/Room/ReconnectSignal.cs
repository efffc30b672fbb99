/*
 * Signal with no payload; only the fact it fired matters.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals.Room
{
	public sealed class ReconnectSignal : ISignalModel
	{
	}
}
