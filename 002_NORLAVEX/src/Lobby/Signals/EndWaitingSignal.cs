/*
 * Empty signal; WaitingHandler lowers its count and hides at zero.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class EndWaitingSignal : ISignalModel
	{
		
	}
}
