using System.Collections.Generic;

namespace NORLAVEX.UI.Domain.Rewards
{
    /// <summary>
    /// A reward as the screens show and apply it: its server id (null for rewards that are not
    /// taken by id) and its items.
    /// </summary>
    public interface IRewardInfo
    {
        string Id { get; }

        List<RewardItem> RewardItems { get; }
    }
}
