using NORLAVEX.UI.Domain.Rewards;
using UnityEngine;

namespace NORLAVEX.UI.Screens.Rewards
{
    /// <summary>
    /// Shows one reward item; the reward factory creates the view that fits the item's type.
    /// </summary>
    public interface IRewardItemView
    {
        void ApplyModel(RewardItem rewardItem);

        /// <summary>
        /// Pops the view in after the delay, in seconds.
        /// </summary>
        void Show(float delay);

        void SetScale(Vector3 scale);

        void SetPosition(Vector3 position);
    }
}
