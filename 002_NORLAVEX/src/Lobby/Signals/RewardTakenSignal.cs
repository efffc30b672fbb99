/*
 * Signal pairing a reward source with the info of the taken reward.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class RewardTakenSignal : ISignalModel
	{
		public RewardSource RewardSource { get; set; }
		public IRewardInfo RewardInfo { get; set; }
	}
}
