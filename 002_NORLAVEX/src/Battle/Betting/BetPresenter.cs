using UnityEngine;

namespace NORLAVEX.Battle.Betting
{
    /// <summary>
    /// Bet panel of the betting widget; the solo and squad panels differ in what a bet is placed
    /// on.
    /// </summary>
    public abstract class BetPresenter : MonoBehaviour
    {
        public abstract void Initialize(IBettingManager bettingManager);

        public abstract void SetState();

        public abstract void SetTarget(int targetId);

        public abstract void SetPrize(BetPrizeModel prize);

        public abstract void UpdateBetsInfo(int betCount);

        /// <summary>
        /// Only a panel with a team tab has something to switch.
        /// </summary>
        public virtual void SetEnableTab(bool status)
        {
        }
    }
}
