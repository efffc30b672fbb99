/*
 * Shows a bet prize mail as a status notification and lets the player claim it. BindComponents
 * finds the icon, title, reward container and claim button by child name; OnApplyModel fills them
 * from the mail, and the claim click, subscribed only while enabled, asks the mailbox service to
 * take the mail's attachment.
 */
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
    public sealed class BetResultItemView : NotificationItemView<BetResultNotification>
    {
        [Inject] private IRewardFactory _rewardFactory;
        [Inject] private IMailboxService _mailboxService;
        [Inject] private IIconFactory _iconFactory;

        private Image _iconImage;
        private SmartLocalization.Scripts.uGUI.LocalizedTextMeshPro _localizedText;
        private Transform _rewardContainer;
        private Button _claimButton;

        private BetResultNotification _model;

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

        protected override void OnApplyModel(BetResultNotification model)
        {
            base.OnApplyModel(model);
            _model = model;
            // The mail's header key is resolved to text first and then passed as the argument of
            // the title key.
            var header = SmartLocalization.LanguageManager.Instance.GetTextValue(model.MailModel.HeaderLocalizationKey);
            _localizedText.UpdateValue("Lobby.StatusNotification.Quest.Title", header);
            _iconImage.sprite = _iconFactory.CreateIcon("UI/Windows/MailBox/bet_reward");
            // Each reward item gets its own 35 by 35 RectTransform holder under the container; the
            // factory builds a view for the item's runtime type inside it, scaled to 0.35 and
            // placed at zero.
            foreach (var rewardItem in _model.MailModel.RewardInfo.RewardItems)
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
            // The button is made non-interactable before the request so further clicks send no
            // second request for the same mail id.
            _claimButton.interactable = false;
            _mailboxService.TakeAttachment(_model.MailModel.Id);
        }
    }
}
