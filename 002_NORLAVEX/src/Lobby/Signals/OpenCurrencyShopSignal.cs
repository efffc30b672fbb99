/*
 * Signal carrying which currency the shop should open for.
 */
using NORLAVEX.Core.Signals;
using Currency = Design.Model.Enums.Currency;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class OpenCurrencyShopSignal : ISignalModel
	{
		public Currency Currency { get; set; }
	}
}
