/*
 * Signal carrying a connection quality and a time value.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Popups;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class BadInternetCloseSignal : ISignalModel
	{
		public ConnectionQuality ConnectionQuality { get; set; }
		public float Time { get; set; }
	}
}
