/*
 * Signal carrying an integer time value when spectating finishes.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class SpectateFinishedSignal : ISignalModel
	{
		public int Time { get; set; }
	}
}
