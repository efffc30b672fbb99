/*
 * Signal carrying the connection quality at the moment it fires.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Popups;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class BadInternetOpenSignal : ISignalModel
	{
		public ConnectionQuality ConnectionQuality { get; set; }
	}
}
