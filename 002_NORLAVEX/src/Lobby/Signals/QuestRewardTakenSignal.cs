/*
 * Signal carrying the reward info of a taken quest reward.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class QuestRewardTakenSignal : ISignalModel
	{
		public IRewardInfo RewardInfo { get; set; }
	}
}
