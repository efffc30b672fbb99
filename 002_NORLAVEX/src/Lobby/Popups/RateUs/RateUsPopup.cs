using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.RateUs
{
    /// <summary>
    /// Asks the player to rate the game: a star picks the rating (the first star is 1), the send
    /// button sends it with the typed message for this build's platform and closes the popup.
    /// Send stays locked until a star is picked.
    /// </summary>
    public sealed class RateUsPopup : WindowPresenter
    {
        [Inject, UsedImplicitly] private IRateUsService _rateUsService;

        [SerializeField, UsedImplicitly] private Button[] _starButtons;
        [SerializeField, UsedImplicitly] private TMP_InputField _messageInputField;
        [SerializeField, UsedImplicitly] private Button _sendButton;

        private int _rating;

        protected override void OnStart()
        {
            base.OnStart();
            for (var i = 0; i < _starButtons.Length; i++)
            {
                var rating = i + 1;
                _starButtons[i].onClick.AddListener(() => OnStarClick(rating));
            }

            _sendButton.interactable = false;
            _sendButton.onClick.AddListener(OnSendClick);
        }

        protected override void OnDestroy()
        {
            foreach (var starButton in _starButtons)
            {
                starButton.onClick.RemoveAllListeners();
            }

            _sendButton.onClick.RemoveListener(OnSendClick);
            base.OnDestroy();
        }

        private void OnStarClick(int rating)
        {
            _rating = rating;
            _sendButton.interactable = true;
        }

        private void OnSendClick()
        {
            var platform = Build.BuildInfo.Load().Platform;
            if (platform != null)
            {
                _rateUsService.SendReview(platform.Value, _rating, _messageInputField.text);
            }
            else
            {
                LogService.Warning(this, "can't send the review: undefined platform");
            }

            Close();
        }
    }
}
