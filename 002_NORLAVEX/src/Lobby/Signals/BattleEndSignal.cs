/*
 * Signal carrying total damage and a disconnect flag from a battle.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class BattleEndSignal : ISignalModel
	{
		public int TotalDamage { get; set; }
		public bool Disconnect { get; set; }
	}
}
