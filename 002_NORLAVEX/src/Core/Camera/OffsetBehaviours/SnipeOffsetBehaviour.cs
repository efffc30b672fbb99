/*
 * Produces a sniper-style camera offset toward the weapon aim while activated, and eases it back
 * to zero after deactivation. The owner calls Initialize for distance, smoothing and reset time,
 * then toggles Activate and Deactivate, and calls Reset to start the return countdown. While
 * active, the timer is not counted down. After deactivation the held offset stays until the timer
 * goes negative, then the target becomes zero. A single smooth time is used for both moving out
 * and returning.
 */
using UnityEngine;

namespace NORLAVEX.Core.Camera.OffsetBehaviours
{
    public sealed class SnipeOffsetBehaviour : OffsetBehaviour
    {
        private float _resetTime;
        
        private float _offsetSmothTime;

        private float _offsetDistance;

        private bool _activate;

        private float _timeToReset;

        private Vector3 _offsetPosition;
        private Vector3 _offsetVelocity = Vector3.zero;
        
        public void Initialize(float offsetDistance, float offsetSmothTime, float resetTime)
        {
            _offsetSmothTime = offsetSmothTime;
            _offsetDistance = offsetDistance;
            _resetTime = resetTime;

            // With the timer at 0, a deactivated behaviour returns to zero after a single frame's
            // countdown.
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

        public void Reset(bool force = false)
        {
            // A forced reset sets the timer to 0, not below it. The `< 0` check in Offset
            // therefore still waits one frame: 0 is decremented to −deltaTime, and the zero target
            // applies on the next call.
            _timeToReset = force ? 0f : _resetTime;
        }

        protected override Vector3 Offset()
        {
            var targetOffsetPosition = _offsetPosition;

            if (_activate)
            {
                var x = WeaponPosition.x;
                var y = WeaponPosition.y;

                var distance = Mathf.Sqrt(x * x + y * y);
                // With zero aim while active, the previous offset is kept as the target rather
                // than collapsing to zero.
                if (distance > 0f)
                {
                    // Maps aim (x, y) to the ground direction (x, 0, y), as in
                    // MoveOffsetBehaviour. Here the length is _offsetDistance × aim magnitude: aim
                    // (0, 0.5) with distance 4 targets (0, 0, 2).
                    targetOffsetPosition = Quaternion.Euler(new Vector3(0f, Mathf.Atan2(y, -x) * Mathf.Rad2Deg - 90f, 0f)) * 
                                           Vector3.forward * _offsetDistance * distance;
                }
            }
            else
            {
                if (_timeToReset < 0f)
                {
                    targetOffsetPosition = Vector3.zero;
                }

                _timeToReset -= Time.deltaTime;
            }

            _offsetPosition = Vector3.SmoothDamp(_offsetPosition, targetOffsetPosition, ref _offsetVelocity,
                _offsetSmothTime);

            return _offsetPosition;
        }
    }
}
