/*
 * Signal with no payload; only the fact it fired matters.
 */
namespace NORLAVEX.Lobby.Signals
{
	public sealed class DesignModelReadySignal : Core.Signals.ISignalModel
	{
		
	}
}
