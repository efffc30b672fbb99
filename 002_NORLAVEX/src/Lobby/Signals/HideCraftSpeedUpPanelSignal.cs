/*
 * Signal carrying a Force flag for hiding the speed-up panel.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class HideCraftSpeedUpPanelSignal : ISignalModel
	{
		public bool Force { get; set; }
	}
}
