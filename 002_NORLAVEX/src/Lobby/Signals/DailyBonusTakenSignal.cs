/*
 * Signal pairing a taken reward's info with the daily bonus status it came with.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class DailyBonusTakenSignal : ISignalModel
	{
		public IRewardInfo RewardInfo { get; set; }
		public DailyBonusStatus DailyBonusStatus { get; set; }
	}
}
