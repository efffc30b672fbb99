/*
 * HUD counter base that shows an integer either at once or by counting toward it over
 * AnimationTime seconds. UpdateValue records the target, the per-frame Update interpolates between
 * the stored start value and that target, and it passes each value to the subclass's
 * OnUpdateValue. The last step stores the target as the new start value.
 */
namespace NORLAVEX.Lobby.Screens.HUD {
    using Core.ZenjectUi.Presenters;
    using JetBrains.Annotations;
    using UnityEngine;

    public abstract class AnimatedInfoView : ViewPresenter {
        protected float AnimationTime { get; set; }
        
        private int  _currentValue;
        private int  _nextValue;
        private bool _animated;
        private float _currentTime;

        public void UpdateValue(int value, bool animated) {
            _animated = animated;
            if (_animated) {
                _nextValue   = value;
                _currentTime = 0;
            }
            else {
                OnUpdateValue(value, false);
                _currentValue = value;
            }
        }
        
        [UsedImplicitly] 
        private void Update() {
            if (!_animated) {
                return;
            }
            _currentTime += Time.deltaTime;
            // Example: going from 100 to 200 over 1 s, 0.25 s in shows 100 + (int)(100 * 0.25 / 1)
            // = 125. With AnimationTime at 0 this branch is skipped, and the target shows on the
            // first frame.
            if (_currentTime < AnimationTime) {
                OnUpdateValue(_currentValue + (int) ((_nextValue - _currentValue) * _currentTime / AnimationTime), _animated);
            }
            else {
                OnUpdateValue(_nextValue, _animated);
                _currentValue = _nextValue;
                _animated     = false;
            }
        }

        protected abstract void OnUpdateValue(int value, bool animated);
    }
}
