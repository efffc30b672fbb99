/*
 * Signal pairing the finished blueprint market item with a price value.
 */
using Design.Model.Complex;
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Market.Items;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class OutfitCraftFinishSignal : ISignalModel
	{
		public BlueprintMarketItem BlueprintMarketItem { get; set; }
		public Price Price { get; set; }
	}
}
