/*
 * Signal carrying a new player name as its only payload.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class ChangeNameSignal : ISignalModel
	{
		public string PlayerName { get; set; }
	}
}
