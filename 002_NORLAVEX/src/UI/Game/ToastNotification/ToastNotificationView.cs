/*
 * Displays one toast: its text and colour, an optional icon with an overlay, and a better or worse
 * arrow placed after the text. ApplyNotification fades the canvas in and starts a real-time timer.
 * Update fades the canvas out once the show time has passed. FinishEvent fires when that fade
 * ends, which is what frees the manager to show the next toast.
 */
using System;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using Zenject;
using DG.Tweening;

namespace NORLAVEX.UI.Game.ToastNotification
{
    public class ToastNotificationView : ViewPresenter, IToastNotificationView
    {
        /// <summary>
        /// Seconds a toast stays up after ApplyNotification before its fade-out starts, measured in
        /// real time.
        /// </summary>
        private const float TimeToShow = 0.7f;
        private const float FadeOutTime = 0.1f;
        private const float FadeInTime = 0.2f;
        #region Fields
        

        [Inject] private IIconFactory _iconFactory;

        private CanvasGroup _canvasGroup;
        private TMP_Text _notificationText;
        private Image _iconImage;
        private Image _arrowImage;
        
        private OverlayIconView _overlayIconView;
        /// <summary>
        /// True while a shown toast is waiting to time out.
        /// </summary>
        private bool _show;
        private float _beginShowTimer;
        
        #endregion
        
        #region BaseUi implementation

        public event Action FinishEvent;

        public override void BindComponents()
        {
            base.BindComponents();
            
            // The empty path binds the canvas group on this object itself.
            BindComponent("", out _canvasGroup);
            BindComponent("Canvas/Text", out _notificationText);
            BindComponent("Canvas/Icon", out _iconImage);
            BindComponent("Canvas/ArrowIcon", out _arrowImage);
            BindComponent("Canvas/Icon/OverlayIcon", out _overlayIconView);

            // Starts invisible until the first notification fades it in.
            _canvasGroup.alpha = 0f;
        }
        #endregion
        
        #region IToastNotificationView implementation
        
        public void ApplyNotification(Domain.IToastNotification notification)
        {
            _notificationText.text = notification.Text;
            _notificationText.color = notification.Color;

            // The icon and overlay are shown only when the notification has an icon path.
            if (!string.IsNullOrEmpty(notification.IconPath))
            {
                _iconImage.enabled = true;
                _overlayIconView.enabled = true;
                
                var sprite = _iconFactory.CreateIcon(notification.IconPath);
                _iconImage.sprite = sprite;
                _overlayIconView.Apply(notification.OverlayIcon);
            }
            else
            {
                _iconImage.enabled = false;
                _overlayIconView.enabled = false;
            }

            _arrowImage.gameObject.SetActive(notification.CompareType != CompareType.None);
            // The sprite is set even when the arrow is hidden. Any type other than Better,
            // including Worse, gets the red arrow.
            _arrowImage.sprite = _iconFactory.CreateIcon(notification.CompareType == CompareType.Better ? "UI/Battle/icon_arrow_green" : "UI/Battle/icon_arrow_red");
            var width = _notificationText.preferredWidth;
            
            // Places the arrow half the text's preferred width plus 26 units to the right of the
            // text's local position. For example, text 200 wide puts the arrow 126 units to the
            // right.
            _arrowImage.rectTransform.localPosition = _notificationText.rectTransform.localPosition + new Vector3(width / 2 + 26, 0);
            _canvasGroup.DOFade(1, FadeInTime);
            
            _show = true;
            // realtimeSinceStartup ignores timeScale, so toasts still time out while the game is
            // paused.
            _beginShowTimer = Time.realtimeSinceStartup;
        }
        #endregion

        #region UnityEngine.MonoBehaviour implementation
        
        [UsedImplicitly]
        private void Update()
        {
            // Clearing _show first makes Close run only once per shown notification.
            if (_show && _beginShowTimer +  TimeToShow < Time.realtimeSinceStartup)
            {
                _show = false;
                
                Close();
            }
        }
        #endregion

        private void Close()
        {
            // FinishEvent is raised only after the 0.1 s fade-out finishes.
            _canvasGroup.DOFade(0, FadeOutTime).OnComplete(OnClose);
        }

        private void OnClose()
        {
            FinishEvent?.Invoke();
        }
    }
}
