/*
 * Lays out one quest row from an IQuestInfo and forwards the claim click to the quests service.
 * BindComponents looks up the child widgets by path, and ApplyQuest then fills them from the
 * quest. ApplyQuest sets the icon or master background, the localized description, one small view
 * for each reward item, the flags that pick which of the reward, claim, claimed and progress
 * blocks are visible, and the progress bar. The quest passed to ApplyQuest is kept in a field
 * because the claim handler later passes that same object to IQuestsService.ClaimReward, so
 * ApplyQuest has to run before the button can usefully be clicked.
 */
using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI.Domain.Rewards;
using NORLAVEX.UI.Screens.Rewards;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Quests
{
    public sealed class QuestItemView : ViewPresenter, IQuestItemView
    {
        [Inject]
        private IRewardFactory _rewardFactory;
        [Inject]
        private IQuestsService _questsService;
        [Inject]
        private IconFactory _iconFactory;
        
        private Transform _masterBackground;
        
        private Image _iconImage;
        private LocalizedTextMeshPro _descriptionLocalization;
        
        private Transform _rewardContainer;
        private HorizontalLayoutGroup _rewardList;
        private Button _claimButton;

        private Transform _claimedContainer;

        private Transform _progressContainer;
        private TMP_Text _progressText;
        private Image _progressFillerImage;
        private RectTransform _progressFillerRect;
        
        
        /// <summary>
        /// Last quest given to ApplyQuest; OnClaimReward sends this object to the quests service.
        /// </summary>
        private IQuestInfo _questInfo;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("MasterBackground", out _masterBackground);
            
            BindComponent("Icon", out _iconImage);
            BindComponent("DescriptionText", out _descriptionLocalization);
            
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("RewardContainer/RewardList", out _rewardList);
            BindComponent("ClaimButton", out _claimButton);
            
            BindComponent("ClaimedContainer", out _claimedContainer);
            
            BindComponent("ProgressContainer", out _progressContainer);
            BindComponent("ProgressContainer/ProgressText", out _progressText);
            // The filler's Image and RectTransform are on the same object: the Image takes the
            // colour sprite and the RectTransform takes the width.
            BindComponent("ProgressContainer/ProgressBar/Filler", out _progressFillerImage);
            BindComponent("ProgressContainer/ProgressBar/Filler", out _progressFillerRect);
        }

        public void ApplyQuest(IQuestInfo questInfo)
        {
            _questInfo = questInfo;
            
            // A master quest shows the master background in place of the icon, so the icon sprite
            // is only loaded for non-master quests.
            _masterBackground.gameObject.SetActive(questInfo.MasterQuest);
            _iconImage.gameObject.SetActive(!questInfo.MasterQuest);
            
            if (!questInfo.MasterQuest)
            {
                _iconImage.sprite = _iconFactory.CreateIcon(questInfo.IconAssets);
            }
            
            // The quest's Amount is passed along with the description key so the localized text
            // can show the target count.
            _descriptionLocalization.UpdateValue(questInfo.DescriptionKey, questInfo.Amount);
            
            if (questInfo.Reward != null)
            {
                foreach (var rewardItem in questInfo.Reward.RewardItems)
                {
                    // Each reward view gets its own 60x60 RectTransform holder under the list, so
                    // the horizontal layout spaces holders of a fixed size whatever the reward
                    // view's own size.
                    var item = new GameObject("RewardItem", typeof(RectTransform));
                    item.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
                    item.transform.SetParent(_rewardList.transform);
                    // SetParent keeps the world transform by default, which can change the local
                    // scale, so the scale is reset after parenting.
                    item.transform.localScale = Vector3.one;
                    
                    var itemView = _rewardFactory.CreateRewardItemView(rewardItem.GetType(), item.transform);
                    // The reward view is drawn at 0.6 scale and centred in its 60x60 holder.
                    itemView.SetScale(Vector3.one * 0.6f);
                    itemView.SetPosition(Vector3.zero);
                    itemView.ApplyModel(rewardItem);
                }
            }

            // A taken reward hides the reward list and shows the claimed block. The claim button
            // needs the quest to be completed and the reward not yet taken.
            _rewardContainer.gameObject.SetActive(!questInfo.RewardTaken);
            _claimButton.gameObject.SetActive(!questInfo.RewardTaken && questInfo.Completed);
            _claimedContainer.gameObject.SetActive(questInfo.RewardTaken);

            // Progress is shown only while the quest is incomplete; a completed quest shows the
            // claim button or the claimed block instead.
            _progressContainer.gameObject.SetActive(!questInfo.Completed);
            
            _progressText.text = $"{questInfo.Progress}/{questInfo.Amount}";
            _progressFillerImage.sprite = _iconFactory.CreateIcon(
                    questInfo.MasterQuest
                        ? "UI/ProgressBars/pb_yellow"
                        : "UI/ProgressBars/pb_green");
            // Filler width is 200 times the share done, with the cast done before the division so
            // the share is not truncated; Progress 3 of Amount 4 gives 600f / 4 = 150 by 22.
            _progressFillerRect.sizeDelta =
                new Vector2(200 * (float)questInfo.Progress / questInfo.Amount, 22);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            // The listener is added in OnEnable and removed in OnDisable, so each enable/disable
            // cycle leaves exactly one handler on the button.
            _claimButton.onClick.AddListener(OnClaimReward);
        }

        protected override void OnDisable()
        {
            _claimButton.onClick.RemoveListener(OnClaimReward);
        
            base.OnDisable();
        }

        private void OnClaimReward()
        {
            _questsService.ClaimReward(_questInfo);
        }
    }
}
