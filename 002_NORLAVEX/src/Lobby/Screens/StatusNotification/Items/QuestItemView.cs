/*
 * Shows a finished quest as a status notification with its title, icon and rewards, and lets the
 * player claim them. BindComponents finds the children by name; OnApplyModel fills them from the
 * quest info, and the claim click, subscribed only while enabled, passes that quest info to the
 * quests service.
 */
using JetBrains.Annotations;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.UI.Domain.Rewards;
using NORLAVEX.UI.Screens.Rewards;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Items
{
    public sealed class QuestItemView : NotificationItemView<QuestFinishedNotification>
    {
        [Inject] private IRewardFactory _rewardFactory;
        [Inject] private IQuestsService _questsService;
        [Inject] private IIconFactory _iconFactory;

        private Image _iconImage;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _localizedText;
        private Transform _rewardContainer;
        private Button _claimButton;

        private QuestFinishedNotification _model;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Icon", out _iconImage);
            BindComponent("Title", out _localizedText);
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("ClaimButton", out _claimButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Paired with the removal in OnDisable so each enabled period holds exactly one
            // listener.
            _claimButton.onClick.AddListener(OnClaimReward);
        }

        protected override void OnDisable()
        {
            _claimButton.onClick.RemoveListener(OnClaimReward);
            base.OnDisable();
        }

        protected override void OnApplyModel(QuestFinishedNotification model)
        {
            base.OnApplyModel(model);
            _model = model;
            // The quest's header key is resolved to text first and then passed as the argument of
            // the title key.
            var header = SmartLocalization.LanguageManager.Instance.GetTextValue(model.QuestInfo.HeaderKey);
            _localizedText.UpdateValue("Lobby.StatusNotification.Quest.Title", header);
            // The icon path joins UI/Windows/Quests/ with the quest's IconAssets value.
            _iconImage.sprite = _iconFactory.CreateIcon("UI/Windows/Quests/" + model.QuestInfo.IconAssets);
            // Each reward item gets its own 35 by 35 RectTransform holder under the container; the
            // factory builds a view for the item's runtime type inside it, scaled to 0.35 and
            // placed at zero.
            foreach (var rewardItem in _model.QuestInfo.Reward.RewardItems)
            {
                var rewardName = "RewardItem";
                var go = new GameObject(
                    name: rewardName,
                    typeof(RectTransform));
                go.GetComponent<RectTransform>().sizeDelta = new Vector2(35f, 35f);
                go.transform.SetParent(_rewardContainer.transform);
                go.transform.localScale = Vector3.one;

                var view = _rewardFactory.CreateRewardItemView(
                    viewModelType: rewardItem.GetType(),
                    target: go.transform);
                view.SetScale(Vector3.one * 0.35f);
                view.SetPosition(Vector3.zero);
                view.ApplyModel(rewardItem);
            }
        }

        private void OnClaimReward()
        {
            // Made non-interactable before the claim so repeat clicks send no further claim.
            _claimButton.interactable = false;
            _questsService.ClaimReward(_model.QuestInfo);
        }
    }
}
