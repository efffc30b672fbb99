/*
 * Signal carrying an asset name and a source string for an item.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class ItemTakenSignal : ISignalModel
	{
		public string AssetName { get; set; }
		public string Source { get; set; }
	}
}
