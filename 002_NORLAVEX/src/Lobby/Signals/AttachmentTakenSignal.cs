/*
 * Signal carrying the reward info of a taken attachment.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class AttachmentTakenSignal : ISignalModel
	{
		public IRewardInfo RewardInfo { get; set; }
	}
}
