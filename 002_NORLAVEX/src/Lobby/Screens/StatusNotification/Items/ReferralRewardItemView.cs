/*
 * Shows a referral reward mail as a status notification and lets the player claim it.
 * BindComponents finds the icon, reward container and claim button by child name; OnApplyModel
 * sets a fixed icon and lists the rewards, and the claim click, subscribed only while enabled,
 * asks the mailbox service to take the mail's attachment.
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
    public sealed class ReferralRewardItemView : NotificationItemView<ReferralRewardNotification>
    {
        [Inject, UsedImplicitly] private IRewardFactory _rewardFactory;
        [Inject, UsedImplicitly] private IMailboxService _mailboxService;
        [Inject] private IIconFactory _iconFactory;

        private Image _iconImage;
        private Transform _rewardContainer;
        private Button _claimButton;

        private ReferralRewardNotification _model;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Icon", out _iconImage);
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

        protected override void OnApplyModel(ReferralRewardNotification model)
        {
            base.OnApplyModel(model);
            _model = model;
            _iconImage.sprite = _iconFactory.CreateIcon("UI/Windows/MailBox/referral_reward");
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
            // Made non-interactable before the request so further clicks send no second request
            // for the same mail id.
            _claimButton.interactable = false;
            _mailboxService.TakeAttachment(_model.MailModel.Id);
        }
    }
}
