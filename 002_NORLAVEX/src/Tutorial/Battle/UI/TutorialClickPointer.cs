/*
 * Shows a tutorial highlight frame and, optionally, an animated hand cursor over it. Activate
 * moves the view to the front, restores the frame's default shape unless a square or circle shape
 * was set since the last Deactivate, and shows the frame. When the frame's show animation
 * completes, or at once when the frame is disabled, the hand is enabled and plays the animation
 * picked by SwipeAnimation, DownSwipeAnimationUp or OneTap. The animation must be picked before
 * that point. When the frame is disabled, that point is inside Activate itself. The hide
 * animation's completion resets the hand's position, scale and rotation.
 */
using JetBrains.Annotations;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.UI
{
    public class TutorialClickPointer : ViewPresenter
    {
        private const string SwipeDownAnimation = "Down";

        private const string SwipeRightAnimation = "Right";

        private const string LeftOneTap = "PressGemLeft";

        private const string RightOneTap = "PressGemRight";

        private FrameElement       _frame;
        private bool               _enableHandPointer;
        private Transform          _handTransform;
        private Animator           _handAnimator;
        private string             _selectedAnimation;
        /// <summary>
        /// True once a custom square or circle shape has been given. While true, Activate keeps
        /// that shape instead of restoring defaults. Deactivate clears it.
        /// </summary>
        private bool               _frameSettings;
        public  bool               OnTutorialLayer { get; set; }

        public override void BindComponents()
        {
            BindComponent("Frame",          out _frame);
            BindComponent("TutorialCursor", out _handTransform);
            // The same TutorialCursor object supplies both the Transform and the Animator.
            BindComponent("TutorialCursor", out _handAnimator);

            // The hand stays hidden until the first show animation completes.
            _handTransform.gameObject.SetActive(false);

            _frame.ShowAnimationComplete += OnShowAnimationComplete;
            _frame.HideAnimationComplete += OnHideAnimationComplete;
        }

        public void Activate(bool enableHandPointer = true, bool enableFrame = true)
        {
            _enableHandPointer = enableHandPointer;

            SetLastSiblingAndDefaultPosition();

            // Restores the defaults only when no shape was set since the last Deactivate. This
            // lets SetSquareSettings or SetCircleSettings be called before Activate.
            if (!_frameSettings) _frame.RestoreSettings();

            if (enableFrame) _frame.Show();
            else
            {
                _frame.ForceHide();
                // With no show animation to wait for, the completion handler is called directly so
                // the hand still appears.
                OnShowAnimationComplete();
            }
        }

        public void Deactivate()
        {
            if (IsDestroy) return;
            // The next Activate restores the default frame unless a new shape is set first.
            _frameSettings = false;
            _handTransform.gameObject.SetActive(false);
            _frame.Hide();
        }

        public void SetHandPointerSettings(Vector2 offset, Vector3 scale, float rotation = 0)
        {
            if (IsDestroy) return;

            _handTransform.localPosition = offset;
            _handTransform.localScale = scale;
            // Sets the world rotation about z, in degrees.
            _handTransform.rotation = Quaternion.Euler(0, 0, rotation);
        }

        public void SetSquareSettings(Vector2 offset, Vector2 size)
        {
            if (IsDestroy) return;
            _frameSettings = true;
            _frame.SetSquareSettings(offset, size);
        }

        public void SetCircleSettings(Vector2 offset, Vector2 size)
        {
            if (IsDestroy) return;
            _frameSettings = true;
            _frame.SetCircleSettings(offset, size);
        }

        public void SwipeAnimation(bool right)
        {
            _selectedAnimation = right ? SwipeRightAnimation : SwipeDownAnimation;
        }

        public void DownSwipeAnimationUp()
        {
            _selectedAnimation = "Up";
        }
    
        public void OneTap(bool left)
        {
            _selectedAnimation = left ? LeftOneTap : RightOneTap;
        }

        private void SetLastSiblingAndDefaultPosition()
        {
            transform.localScale = Vector3.one;
            // As the last sibling, the pointer draws above the other children of its parent.
            transform.SetAsLastSibling();
        }

        private void OnHideAnimationComplete()
        {
            // Runs after the frame finishes hiding, so an offset or scale set for one activation
            // does not carry into the next.
            _handTransform.localPosition = Vector3.zero;
            _handTransform.localScale    = Vector3.one;
            _handTransform.rotation      = Quaternion.identity;
        }

        private void OnShowAnimationComplete()
        {
            // The hand's visibility follows the flag from the last Activate call.
            _handTransform.gameObject.SetActive(_enableHandPointer);
            if (_enableHandPointer)
            {
                _handAnimator.Play(_selectedAnimation);
            }
        }
    }
}
