/*
 * Signal pairing the blueprint market item being crafted with its buy-materials model.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.BuyMaterials;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class OutfitCraftBeginSignal : ISignalModel
	{
		public BlueprintMarketItem BlueprintMarketItem { get; set; }
		public BuyMaterialsModel BuyMaterialsModel { get; set; }
	}
}
