/*
 * Describes one serializable DOTween animation on a UI element: a move, scale, image fade or text
 * fade. Init records whether the element is being shown or hidden. Each Play first snaps the
 * element to the start state for that direction, then returns a tween toward the end state after
 * Delay. Showing runs from the offset position, zero scale or zero alpha to the resting position,
 * full scale or full alpha; hiding runs the reverse.
 */
using System;
using DG.Tweening;
using NORLAVEX.Core.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    [Serializable]
    [ExecuteInEditMode]
    public class TweenTransition
    {
        public RectTransform ObjectTransform;
        public Image ImageForFade;
        public TextMeshProUGUI TextForFade;

        public AnimationType Type;
        public float Duration = 1f;
        public float Delay;

        public bool Fold;
        public Directions MoveDirection;

        private const float MoveCoefficient = 1.5f;

        /// <summary>
        /// Resting position, captured from localPosition on the first Move play and then kept, so
        /// later plays return to the same spot even after the element has been moved away.
        /// </summary>
        private Vector3 _defaultPosition;
        /// <summary>
        /// Off-screen position for Move, computed once alongside _defaultPosition.
        /// </summary>
        private Vector3 _diffMovePosition;

        private bool _isShow;
        private bool _isInitDefaults;

        /// <summary>
        /// Call before Play; without it _isShow stays false and Play runs the hide animation.
        /// </summary>
        public void Init(bool show)
        {
            _isShow = show;
        }

        public Tweener Play()
        {
            SetStartPosition();

            switch (Type)
            {
                case AnimationType.Move:
                    return ObjectTransform.DOLocalMove(_isShow ? _defaultPosition : _diffMovePosition, Duration).SetDelay(Delay);
                case AnimationType.Scale:
                    return ObjectTransform.DOScale(_isShow ? Vector3.one : Vector3.zero, Duration).SetDelay(Delay);
                case AnimationType.Fade:
                    return ImageForFade.DOFade(_isShow ? 1 : 0, Duration).SetDelay(Delay);
                case AnimationType.FadeText:
                    return TextForFade.DOFade(_isShow ? 1 : 0, Duration).SetDelay(Delay);
                // AnimationType values other than these four produce no tween, and the caller
                // receives null.
                default:
                    return null;
            }
        }

        private void SetStartPosition()
        {
            switch (Type) {
                
                case AnimationType.Move:
                    // Defaults are taken only on the first Move play, so the off-screen point
                    // depends on where the element sat at that moment.
                    if (!_isInitDefaults) {
                        _isInitDefaults = true;
                        _defaultPosition = ObjectTransform.localPosition;
                        
                        switch (MoveDirection) {
                            case Directions.Left:
                                // The coefficient scales the whole sum, not just the offset. With
                                // x = 100 and a width of 200 from GetWidth, Left gives (100 - 200)
                                // * 1.5 = -150 and Right gives (100 + 200) * 1.5 = 450. A Vector2
                                // stored into a Vector3 gets z = 0.
                                _diffMovePosition = new Vector2((ObjectTransform.localPosition.x - ObjectTransform.GetWidth()) * MoveCoefficient, ObjectTransform.localPosition.y);
                                break;
                            case Directions.Right:
                                _diffMovePosition = new Vector2((ObjectTransform.localPosition.x + ObjectTransform.GetWidth()) * MoveCoefficient, ObjectTransform.localPosition.y);
                                break;
                            case Directions.Top:
                                _diffMovePosition = new Vector2(ObjectTransform.localPosition.x, (ObjectTransform.localPosition.y + ObjectTransform.GetHeight()) * MoveCoefficient);
                                break;
                            case Directions.Bottom:
                                _diffMovePosition = new Vector2(ObjectTransform.localPosition.x, (ObjectTransform.localPosition.y - ObjectTransform.GetHeight()) * MoveCoefficient);
                                break;
                        }
                    }
                
                    // Snaps to the start of the tween: a show starts at the offset position, a
                    // hide starts at rest.
                    ObjectTransform.localPosition = _isShow ? _diffMovePosition : _defaultPosition;
                    break;
                case AnimationType.Scale:
                    ObjectTransform.localScale = _isShow ? Vector3.zero : Vector3.one;
                    break;
                case AnimationType.Fade:
                    // Only alpha is set; the existing RGB is kept so the fade does not shift the
                    // colour.
                    ImageForFade.color = _isShow ? new Color(ImageForFade.color.r, ImageForFade.color.g, ImageForFade.color.b, 0) : new Color(ImageForFade.color.r, ImageForFade.color.g, ImageForFade.color.b, 1);
                    break;
                case AnimationType.FadeText:
                    TextForFade.color = _isShow ? new Color(TextForFade.color.r, TextForFade.color.g, TextForFade.color.b, 0) : new Color(TextForFade.color.r, TextForFade.color.g, TextForFade.color.b, 1);
                    break;
            }
        }
    }
}
