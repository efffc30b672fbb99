/*
 * Window for a player level-up that shows the level's reward items, then any blueprints that
 * unlock at that level, and hands the reward to IRewardService on claim. OnInit first builds views
 * for the reward items in Data, then finds the design blueprints whose MinPlayerLevel equals
 * Data.Level, wraps each in a BlueprintRewardItem and shows it in the same container. The
 * blueprint items are built here only for display and are not added to Data, which is what
 * TakeReward receives. One animation delay runs across both loops, so all the views appear as a
 * single staggered sequence.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI.Domain.Rewards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Rewards
{
    public sealed class LevelupRewardPresenter : WindowPresenter<LevelupRewardInfo>
    {
        [UsedImplicitly, Inject]
        private IRewardFactory _rewardFactory;
        [UsedImplicitly, Inject]
        private IRewardService _rewardService;
        [UsedImplicitly, Inject]
        private IDesignSnapshot _designSnapshot;
        
        private HorizontalLayoutGroup _rewardContainer;
        private TextMeshProUGUI _levelText;
        private Button _claimButton;
        
        protected override string OpenSound => "level_up_window_appearing";

        public override void BindComponents()
        {
            BindComponent("Level", out _levelText);
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("ClaimButton", out _claimButton);
        }

        protected override void OnInit()
        {
            base.OnInit();

            float animationStartDelay = 0.2f;
            float animationStepInterval = 0.5f;

            // An exception from creating or showing a view is written to the console and then
            // rethrown. The remaining items, the blueprints and the level text are then skipped
            // for this window.
            foreach (var rewardItem in Data.RewardItems)
            {
                try
                {
                    var itemView = _rewardFactory.CreateRewardItemView(rewardItem.GetType(), _rewardContainer.transform);
                    itemView.ApplyModel(rewardItem);
                    itemView.Show(animationStartDelay);

                    animationStartDelay += animationStepInterval;
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e);
                    throw;
                }
                
            }

            // Blueprints whose MinPlayerLevel matches the new level exactly are shown as extra
            // cards; if none match, only the reward items appear.
            var blueprints = _designSnapshot.Blueprints.Where(b => b.MinPlayerLevel == Data.Level).ToList();
            foreach (var bp in blueprints)
            {
                var blueprintRewardItem = new BlueprintRewardItem(0, bp);

                var itemView =
                    _rewardFactory.CreateRewardItemView(blueprintRewardItem.GetType(), _rewardContainer.transform);
                
                itemView.ApplyModel(blueprintRewardItem);
                // The delay carries on from the reward loop; two rewards and one blueprint start
                // at 0.2, 0.7 and 1.2 s.
                itemView.Show(animationStartDelay);

                animationStartDelay += animationStepInterval;
            }

            _levelText.text = $"{Data.Level}";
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
            // Switching off the button stops repeat clicks, so TakeReward is called once per
            // opening of the window.
            _claimButton.enabled = false;
            _rewardService.TakeReward(Data);
        }
    }
}
