/*
 * Declared in the lobby installer; carries the level number reached.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class LevelupSignal : ISignalModel
	{
		public int Level { get; set; }
	}
}
