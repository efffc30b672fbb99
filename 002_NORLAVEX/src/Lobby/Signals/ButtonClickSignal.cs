/*
 * Signal carrying the name string of a clicked button.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class ButtonClickSignal : ISignalModel
	{
		public string ButtonName { get; set; }
	}
}
