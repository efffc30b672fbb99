/*
 * Window that shows a daily bonus, with material rewards in a separate row from the other rewards.
 * It also hides the lobby character while the window is enabled. OnInit decides which of the two
 * rows are visible, moves the materials row up when it is the only one, and then creates and
 * animates a view for each item in its row. Claiming switches the claim button off and opens the
 * lobby screen; disabling the window puts the character back.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.UI.Domain.Rewards;
using NORLAVEX.UI.Screens.Rewards;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Rewards
{
    public sealed class DailyBonusRewardPresenter : WindowPresenter<IRewardInfo>
    {
        [Inject]
        private IRewardFactory _rewardFactory;

        [Inject]
        private LobbyCharacterPresenter _characterPresenter;
        
        private RectTransform _rewardContainer;
        private HorizontalLayoutGroup _rewardGroup;
        private RectTransform _materialsContainer;
        private HorizontalLayoutGroup _materialsGroup;
        
        private Button _claimButton;

        public override void BindComponents()
        {
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("RewardContainer/RewardGroup", out _rewardGroup);
            BindComponent("MaterialContainer", out _materialsContainer);
            BindComponent("MaterialContainer/MaterialsGroup", out _materialsGroup);
            BindComponent("ClaimButton", out _claimButton);
        }
        
        protected override void OnInit()
        {
            base.OnInit();

            float animationStartDelay = 0.2f;
            float animationStepInterval = 0.5f;

            // The general row is shown only if some item is not exactly a MaterialRewardItem. The
            // materials row is shown if any item is a MaterialRewardItem.
            _rewardContainer.gameObject.SetActive(Data.RewardItems.Exists(r => r.GetType() != typeof(MaterialRewardItem)));
            _materialsContainer.gameObject.SetActive(Data.RewardItems.Exists(r => r is MaterialRewardItem));

            if (!_rewardContainer.gameObject.activeSelf)
            {
                // With no general row, the materials row takes the general row's position so no
                // empty gap is left above it.
                _materialsContainer.localPosition = _rewardContainer.localPosition;
            }

            // One delay counter is shared by both rows, so items animate in list order whatever
            // row they land in: 0.2 s, 0.7 s, 1.2 s and so on.
            foreach (var rewardItem in Data.RewardItems)
            {
                var itemView = _rewardFactory.CreateRewardItemView(rewardItem.GetType(),
                    rewardItem is MaterialRewardItem ? _materialsGroup.transform : _rewardGroup.transform);
                
                itemView.ApplyModel(rewardItem);
                itemView.Show(animationStartDelay);

                animationStartDelay += animationStepInterval;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _claimButton.onClick.AddListener(OnClaimReward);
            
            // The lobby character is hidden for as long as this window is enabled and shown again
            // in OnDisable.
            _characterPresenter.SetActive(false);
        }

        protected override void OnDisable()
        {
            _claimButton.onClick.RemoveListener(OnClaimReward);

            _characterPresenter.SetActive(true);
            
            base.OnDisable();
        }

        private void OnClaimReward()
        {
            // Switching off the button stops repeat clicks while the lobby screen opens.
            _claimButton.enabled = false;

            ViewFacade.OpenScreen<LobbyPresenter>(null, true);
        }
    }
}
