/*
 * Fills the open-mail panel from one model at a time and turns the take button into a
 * TakeAttachment event. ApplyModel picks the body text by mail type and rebuilds the reward views.
 * The model it keeps is the one OnTake reports. The click listener exists only while the object is
 * enabled.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.UI.Domain.Rewards;
using SmartLocalization.Scripts.uGUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// The open mail: its header, its text (a battle result tells place, players, kills and time), the
    /// rewards of its attachment and the button that takes them.
    /// </summary>
    public sealed class MailContentView : ViewPresenter, IMailContentView
    {
        [Inject, UsedImplicitly] private IRewardFactory _rewardFactory;

        private LocalizedTextMeshPro _header;
        private LocalizedTextMeshPro _content;
        private Transform _rewardContainer;
        private Button _takeButton;

        private IMailModel _model;

        public event Action<string, IRewardInfo> TakeAttachment;

        public override void BindComponents()
        {
            BindComponent("Header", out _header);
            BindComponent("Content", out _content);
            BindComponent("RewardContainer", out _rewardContainer);
            BindComponent("TakeButton", out _takeButton);
        }

        public void ApplyModel(IMailModel model)
        {
            _model = model;
            _header.UpdateValue(model.HeaderLocalizationKey);
            var battleResult = model as BattlerResultMail;
            // A battle result is not a RewardMail, so rewardInfo is null for it and neither
            // rewards nor the take button are shown.
            var rewardInfo = (model as RewardMail)?.RewardInfo;
            if (battleResult != null)
            {
                _content.UpdateValue("Lobby.Mailbox.BattleResult.Content", battleResult.Place, battleResult.PlayerCount,
                    battleResult.Killed, battleResult.Time);
            }
            else
            {
                // A mail of neither kind yields a null key here.
                _content.UpdateValue((model as RewardMail)?.ContentLocalizationKey);
            }

            // Clears the previous mail's reward views before building this one's.
            _rewardContainer.DestroyChildren();

            // With no attachment the loop runs over an empty list.
            foreach (var rewardItem in rewardInfo != null ? rewardInfo.RewardItems : new System.Collections.Generic.List<RewardItem>())
            {
                var holder = new GameObject("RewardItem", typeof(RectTransform));
                holder.transform.SetParent(_rewardContainer);
                // SetParent keeps world scale by default, so the local scale is reset to one.
                holder.transform.localScale = Vector3.one;
                var view = _rewardFactory.CreateRewardItemView(rewardItem.GetType(), holder.transform);
                view.SetPosition(Vector3.zero);
                view.ApplyModel(rewardItem);
            }

            _takeButton.gameObject.SetActive(rewardInfo != null);
            // Re-enables the button that OnTake locked.
            _takeButton.interactable = true;
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _takeButton.onClick.AddListener(OnTake);
        }

        protected override void OnDisable()
        {
            _takeButton.onClick.RemoveListener(OnTake);
            base.OnDisable();
        }

        /// <summary>
        /// Locked until the next mail is applied, so one tap takes the attachment once.
        /// </summary>
        private void OnTake()
        {
            _takeButton.interactable = false;
            // The cast holds because the button is shown only when the model is a RewardMail with
            // RewardInfo.
            TakeAttachment?.Invoke(_model.Id, ((RewardMail) _model).RewardInfo);
        }
    }
}
