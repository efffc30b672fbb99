/*
 * Signal carrying the market bundle model of a transaction being started.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Services.Stores.Domain;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class TransactionIntializeSignal : ISignalModel
	{
		public MarketBundleModel MarketBundleModel { get; set; }
	}
}
