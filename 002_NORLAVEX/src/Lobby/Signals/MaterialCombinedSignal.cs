/*
 * Signal pairing the combined material market item with the buy-materials model it used.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Market.Items;
using NORLAVEX.Lobby.Popups.BuyMaterials;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class MaterialCombinedSignal : ISignalModel
	{
		public MaterialMarketItem MaterialMarketItem { get; set; }
		public BuyMaterialsModel BuyMaterialsModel { get; set; }
	}
}
