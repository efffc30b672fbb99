/*
 * Empty signal; WaitingHandler raises its show count on each one.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class BeginWaitingSignal : ISignalModel
	{
		
	}
}
