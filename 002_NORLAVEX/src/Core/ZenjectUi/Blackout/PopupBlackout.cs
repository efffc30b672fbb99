/*
 * Fades a dimming backdrop in and out behind the views of one view layer, driven by the layer's
 * add, start-remove and all-removed events. Start hides the object, records the images' authored
 * alphas and zeroes the splash alpha, so the first Show fades up from clear. Show fades to the
 * recorded alphas when the current window asks for a blackout. Hide fades to zero only once the
 * layer's line is empty, and the object is deactivated when the layer reports every view removed.
 * Tapping the hit zone presses the current window's close button if it exists and is enabled.
 */
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Layers;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.ZenjectUi.Blackout
{
    public class PopupBlackout : MonoBehaviour
    {
        [SerializeField] private ViewLayer _layer;
        [SerializeField] private Image _splashImage;
        [SerializeField] private Image _additionalImage;
        [SerializeField] private Button _hitZone;
        private float _startAlpha;
        private float _additionalStartAlpha;

        protected virtual void Start()
        {
            gameObject.SetActive(false);
            _splashImage.enabled = true;
            _startAlpha = _splashImage.color.a;
            _splashImage.color = new Color(_splashImage.color.r, _splashImage.color.g, _splashImage.color.b, 0f);
            if (_additionalImage != null)
            {
                _additionalImage.enabled = true;
                _additionalStartAlpha = _additionalImage.color.a;
            }

            _layer.OnAddViewAction += Show;
            _layer.OnStartRemoveViewAction += Hide;
            _layer.OnAllViewRemovedAction += OnHideComplete;
            if (_hitZone != null)
            {
                _hitZone.onClick.AddListener(OnClickHitZone);  
            }
            
        }
        protected virtual void OnDestroy()
        {
            if (_hitZone != null)
            {
                _hitZone.onClick.RemoveListener(OnClickHitZone);
            }
            if (_layer != null)
            {
                _layer.OnAddViewAction -= Show;
                _layer.OnStartRemoveViewAction -= Hide;
                _layer.OnAllViewRemovedAction -= OnHideComplete;
            }
        }

        private void Show()
        {

            var openedView = _layer.CurrentWindow;
            if (openedView != null && openedView.NeedBlackout)
            {
                gameObject.SetActive(true);
                // DOKill(false) stops any running fade without completing it, so the new fade
                // starts from the current alpha rather than jumping.
                _splashImage.DOKill(false);
                // SetUpdate(true) makes the 0.3 second fade ignore time scale, so it still runs
                // while the game is paused.
                _splashImage.DOFade(_startAlpha, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
                if (_additionalImage != null)
                {
                    _additionalImage.DOKill(false);
                    _additionalImage.DOFade(_additionalStartAlpha, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
                }
            }
            else
            {
                // Without a blackout request only the splash fades out, and the object stays
                // active.
                _splashImage.DOKill(false);
                _splashImage.DOFade(0, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
            }
        }

        private void Hide()
        {
            if (_layer.CountViewsInLine == 0 && gameObject.activeSelf)
            {
                _splashImage.DOKill(false);
                _splashImage.DOFade(0, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
                if (_additionalImage != null)
                {
                    _additionalImage.DOKill(false);
                    _additionalImage.DOFade(0, 0.3f).SetEase(Ease.Linear).SetUpdate(true);
                }
            }
        }

        private void OnHideComplete()
        {
            gameObject.SetActive(false);
        }

        private void OnClickHitZone()
        {
            var currentWindow = _layer.CurrentWindow;
            if (currentWindow != null && currentWindow.CloseButton != null && currentWindow.IsCloseButtonEnabled)
            {
                currentWindow.CloseButton.onClick.Invoke(); 
            }
        }
    }
}
