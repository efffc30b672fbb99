/*
 * Signal carrying the daily bonus status from the REST model.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class DailyBonusStartSignal : ISignalModel
	{
		public DailyBonusStatus DailyBonusStatus { get; set; }
	}
}
