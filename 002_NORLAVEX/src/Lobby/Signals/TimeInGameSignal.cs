/*
 * Signal carrying an integer time-in-game value to its subscribers.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class TimeInGameSignal : ISignalModel
	{
		public int Time { get; set; }
	}
}
