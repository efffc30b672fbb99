/*
 * Window that shows the reward items of a battle's RewardInfo and hands the whole reward to
 * IRewardService when the player claims it. OnInit builds one item view per reward item inside the
 * horizontal container and starts their show animations one after another. The claim button
 * listener follows the enable/disable cycle, and a click switches the button off before calling
 * TakeReward, so a second click does not reach the service.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI.Domain.Rewards;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Rewards
{
    public sealed class BattleRewardPresenter : WindowPresenter<RewardInfo>
    {
        [UsedImplicitly, Inject]
        private IRewardFactory _rewardFactory;
        [UsedImplicitly, Inject]
        private IRewardService _rewardService;

        private HorizontalLayoutGroup _rewardContainer;
        private Button _claimButton;
        
        /// <summary>
        /// Sound name that the base window uses when it opens.
        /// </summary>
        protected override string OpenSound => "battle_reward_window_appearing";
        
        public override void BindComponents()
        {
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("ClaimButton/Button", out _claimButton);
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Views appear in sequence: the first at 0.2 s, then one every 0.5 s, so three items
            // start at 0.2, 0.7 and 1.2 s.
            float animationStartDelay = 0.2f;
            float animationStepInterval = 0.5f;
            
            foreach (var rewardItem in Data.RewardItems)
            {
                var itemView = _rewardFactory.CreateRewardItemView(rewardItem.GetType(), _rewardContainer.transform);
                itemView.ApplyModel(rewardItem);
                itemView.Show(animationStartDelay);

                animationStartDelay += animationStepInterval;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _claimButton.onClick.AddListener(OnClaimReward);
        }

        protected override void OnDisable()
        {
            _claimButton.onClick.RemoveListener(OnClaimReward);

            base.OnDisable();
        }

        private void OnClaimReward()
        {
            // Turning the Button component off stops it from taking further clicks, so the reward
            // is handed over once per opening of the window.
            _claimButton.enabled = false;
            _rewardService.TakeReward(Data);
        }
    }
}
