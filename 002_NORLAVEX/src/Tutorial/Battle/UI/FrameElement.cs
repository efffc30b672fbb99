/*
 * Animates a tutorial highlight frame that is either a circle or a square, chosen by the last
 * SetCircleSettings or SetSquareSettings call. Show stops running tweens, resets both shapes to
 * invisible, then scales and fades the chosen shape in after
 * TutorialViewManager.ShowControlDuration. Hide fades and shrinks both shapes, and ForceHide
 * resets them with no animation and no callbacks. RestoreSettings returns both shapes to the sizes
 * captured in Start and to the centre.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.Extensions;
using NORLAVEX.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
 
namespace NORLAVEX.Tutorial.Battle.UI
{
    public class FrameElement : MonoBehaviour
    {
        [UsedImplicitly, SerializeField] private RectTransform _circleTransform;
        [UsedImplicitly, SerializeField] private Image _circleImage;
        [UsedImplicitly, SerializeField] private RectTransform _squareTransform;
        [UsedImplicitly, SerializeField] private Image _squareImage;
        [UsedImplicitly, SerializeField] private PulseComponent _pulseCircleComponent;
        
        /// <summary>
        /// True means the square is the active shape. Hide sets it back to false, so the next Show
        /// uses the circle unless SetSquareSettings is called again.
        /// </summary>
        private bool _squareSettings;
        private Vector2 _defaultCircleSize;
        private Vector2 _defaultSquareSize;
        private const float ShowTime = 0.1f;
        private const float HideTime = 0.1f;
        
        public Action ShowAnimationComplete { get; set; }
        public Action HideAnimationComplete { get; set; }

        public void Show()
        {
            var img = _squareSettings ? _squareImage : _circleImage;
            var curTransform = _squareSettings ? _squareTransform : _circleTransform;
            // Killing the tweens on both shapes stops any show or hide still running; DOKill
            // without completion does not run their OnComplete callbacks.
            _circleImage.DOKill();
            _circleTransform.DOKill();
            _squareImage.DOKill();
            _squareTransform.DOKill();
            SetDefaultSettings();

            // Only the circle pulses.
            if (!_squareSettings)
            {
                _pulseCircleComponent.Animate();
            }

            ShowAnimate(img, curTransform);
        }
        
        public void Hide()
        {
            // Cleared before HideAnimate reads it, so both shapes scale to zero rather than the
            // square stopping at 0.6.
            _squareSettings = false;
            _circleImage.DOKill();
            _circleTransform.DOKill();
            _squareImage.DOKill();
            _squareTransform.DOKill();
            // Both shapes fade with their own completion callback, so HideAnimationComplete is
            // invoked twice per Hide.
            HideAnimate(_squareImage, _squareTransform);
            HideAnimate(_circleImage, _circleTransform);
        }
        
        public void ForceHide()
        {
            _circleImage.DOKill();
            _circleTransform.DOKill();
            _squareImage.DOKill();
            _squareTransform.DOKill();
            SetDefaultSettings();
        }

        public void SetSquareSettings(Vector2 offset, Vector2 size)
        {
            _squareTransform.localPosition = offset;
            _squareTransform.sizeDelta = size;
            _squareSettings = true;
        }
        
        public void SetCircleSettings(Vector2 offset, Vector2 size)
        {
            _circleTransform.localPosition = offset;
            _circleTransform.sizeDelta = size;
            _squareSettings = false;
        }

        public void RestoreSettings()
        {
            RestoreSettings(_circleTransform, _defaultCircleSize);
            RestoreSettings(_squareTransform, _defaultSquareSize);
        }

        private void ShowAnimate(Image img, Transform curTransform)
        {
            // Scale and fade start together after the same delay and last 0.1 seconds each; only
            // the fade raises ShowAnimationComplete.
            curTransform.DOScale(Vector3.one, ShowTime).SetDelay(TutorialViewManager.ShowControlDuration);
            img.DOFade(1, ShowTime).SetDelay(TutorialViewManager.ShowControlDuration).OnComplete(() =>
            {
                ShowAnimationComplete?.Invoke();
            });
        }
        
        private void HideAnimate(Image img, Transform curTransform)
        {
            curTransform.DOScale(_squareSettings ? new Vector3(0.6f, 0.6f, 0.6f) : Vector3.zero, HideTime);
            img.DOFade(0, HideTime).OnComplete(() =>
                {
                    HideAnimationComplete?.Invoke();
                });
        }

        /// <summary>
        /// Captures the sizes set up in the scene; calling RestoreSettings before Start would apply
        /// zero sizes.
        /// </summary>
        private void Start()
        {
            _defaultCircleSize = _circleTransform.sizeDelta;
            _defaultSquareSize = _squareTransform.sizeDelta;
        }

        private void SetDefaultSettings()
        {
            _circleImage.color = new Color(1, 1, 1, 0);
            _squareImage.color = new Color(1, 1, 1, 0);
            _circleTransform.localScale = Vector3.zero;
            // The square rests at 0.6 scale, so showing it grows it from 60% to full size, while
            // the circle grows from zero.
            _squareTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }

        private void RestoreSettings(RectTransform curTransform, Vector2 defaultSize)
        {
            curTransform.SetSize(defaultSize);
            curTransform.localPosition = Vector3.zero;
        }
    }
}
