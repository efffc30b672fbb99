/*
 * Signal carrying the market bundle model of a completed transaction.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Services.Stores.Domain;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class TransactionCompleteSignal : ISignalModel
	{
		public MarketBundleModel MarketBundleModel { get; set; }
	}
}
