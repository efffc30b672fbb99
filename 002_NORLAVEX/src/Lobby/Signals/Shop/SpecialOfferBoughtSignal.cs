/*
 * Signal carrying the reward info of a bought special offer.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Signals.Shop
{
	public sealed class SpecialOfferBoughtSignal : ISignalModel
	{
		public IRewardInfo RewardInfo { get; set; }
	}
}
