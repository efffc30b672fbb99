/*
 * Adds a sniper zoom amount to the camera scale. While activated and aiming, it eases toward a
 * fixed _scaleIndex. After deactivation it holds the current value until a reset countdown runs
 * out, then eases to zero. Initialize sets the parameters and zeroes the timer. Reset restarts the
 * countdown from _resetTime, and the timer is only decremented while deactivated. TopDownCamera
 * sums the results of all scale behaviours.
 */
using UnityEngine;

namespace NORLAVEX.Core.Camera.ScaleBehaviours
{
    public sealed class SnipeScaleBehaviour : ScaleBehaviour
    {
        private float _resetTime;
        
        private float _smothTime;

        private float _scaleIndex;

        private bool _activate;

        private float _timeToReset;

        private float _currentScale;
        private float _velocity;
        
        public void Initialize(float scaleIndex, float smothTime, float resetTime)
        {
            _smothTime = smothTime;
            _scaleIndex = scaleIndex;
            _resetTime = resetTime;

            _timeToReset = 0f;
        }

        public void Activate()
        {
            _activate = true;
        }
        
        public void Deactivate()
        {
            _activate = false;
        }

        public void Reset()
        {
            _timeToReset = _resetTime;
        }

        protected override float Scale()
        {
            var targetScale = _currentScale;

            if (_activate)
            {
                var x = WeaponPosition.x;
                var y = WeaponPosition.y;
                var distance = Mathf.Sqrt(x * x + y * y);
                
                if (distance > 0f)
                {
                    // The aim length only gates the change; the target is the fixed _scaleIndex
                    // whatever the magnitude.
                    targetScale = _scaleIndex;
                }
            }
            else
            {
                if (_timeToReset < 0f)
                {
                    // Until the timer is below zero, the target stays at the current value, so the
                    // scale freezes during the hold.
                    targetScale = 0f;
                }

                _timeToReset -= Time.deltaTime;
            }

            _currentScale = Mathf.SmoothDamp(_currentScale, targetScale, ref _velocity, _smothTime);

            return _currentScale;
        }
    }
}
