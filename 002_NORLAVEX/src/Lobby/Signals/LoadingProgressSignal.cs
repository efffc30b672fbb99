/*
 * Signal carrying an integer loading progress value to its subscribers.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class LoadingProgressSignal : ISignalModel
	{
		public int Progress { get; set; }
	}
}
