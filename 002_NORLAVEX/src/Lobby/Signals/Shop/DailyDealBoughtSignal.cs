/*
 * Signal carrying a bought design material and the amount bought.
 */
using Design.Model.Entity;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals.Shop
{
	public sealed class DailyDealBoughtSignal : ISignalModel
	{
		public Material Material { get; set; }
		public int Amount { get; set; }
	}
}
