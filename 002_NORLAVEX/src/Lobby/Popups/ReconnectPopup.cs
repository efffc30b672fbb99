/*
 * Shows a reconnect notice for half a second of scaled time. It then fades its background, icon
 * and header text to transparent over another half second and closes when the header fade
 * completes.
 */
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace NORLAVEX.Lobby.Popups
{
    public sealed class ReconnectPopup : WindowPresenter
    {
        private const float WaitTime = 0.5f;

        private Image _backgroundImage;
        private Image _iconImage;
        private TextMeshProUGUI _headerText;

        private float _waitTime;
        private bool _closed;

        public override void BindComponents()
        {
            BindComponent("Background", out _backgroundImage);
            BindComponent("Icon", out _iconImage);
            BindComponent("Text", out _headerText);
        }

        protected override void OnInit()
        {
            base.OnInit();
            _waitTime = WaitTime;
        }

        protected override void Update()
        {
            _waitTime -= Time.deltaTime;

            if (_waitTime > 0)
            {
                return;
            }

            // The fade has already started. Without this flag, it would restart on every frame
            // after the countdown.
            if (_closed)
            {
                return;
            }
            
            OnFade();
        }
        
        private void OnFade()
        {
            _closed = true;

            _backgroundImage.DOFade(0, WaitTime);
            _iconImage.DOFade(0, WaitTime);
            _headerText.DOFade(0, WaitTime).OnComplete(Faded);
        }

        private void Faded()
        {
            // Closes only if the object is still active, so a popup deactivated during the fade is
            // left alone.
            if (gameObject.activeSelf)
            {
                Close();
            }
        }
    }
}
