/*
 * Computes a camera offset that leads in the direction of the weapon aim, scaled by the aim's
 * length and a distance factor from the camera settings. While aim input is non-zero the offset
 * tracks it with the active smoothing. After the input drops to zero, the last offset is held
 * until the reset timer runs out, then it eases back to zero with the reset smoothing. State
 * carries across frames in _offset, _offsetVelocity and _timeToReset, so Offset is meant to be
 * called once per frame.
 */
using Design.Model.Entity.Settings;
using UnityEngine;

namespace NORLAVEX.Core.Camera.OffsetBehaviours
{
    public sealed class MoveOffsetBehaviour: OffsetBehaviour
    {
        private readonly float _moveDistance;
        private readonly float _resetTime;
        
        private readonly float _offsetActiveSmooth;
        private readonly float _offsetResetSmooth;

        private Vector3 _offset;
        private Vector3 _offsetVelocity;

        /// <summary>
        /// Starts at 0.5 s, so the first idle hold lasts that long. Once aim input has been seen,
        /// each later hold uses _resetTime.
        /// </summary>
        private float _timeToReset = 0.5f;
        
        public MoveOffsetBehaviour(ClientCameraSettings settings)
        {
            _moveDistance = settings.MoveOffsetDistance;
            _resetTime = settings.MoveOffsetResetTime;
            _offsetActiveSmooth = settings.MoveOffsetActiveSmooth;
            _offsetResetSmooth = settings.MoveOffsetResetSmooth;
        }

        protected override Vector3 Offset()
        {
            var targetOffset = _offset;
            var x = WeaponPosition.x;
            var y = WeaponPosition.y;

            var distance = Mathf.Sqrt(x * x + y * y);

            var smooth = 0f;
            
            if (distance > 0f)
            {
                // This maps aim (x, y) onto the ground plane as (x, 0, y). For aim (1, 0), Atan2
                // gives 180°, and 180 − 90 = 90°, so forward turns to +X. For (0, 1) the yaw is
                // 0°, so the offset points along +Z. Its length is distance × _moveDistance.
                targetOffset = Quaternion.Euler(new Vector3(0f, Mathf.Atan2(y, -x) * Mathf.Rad2Deg - 90f, 0f)) *
                               Vector3.forward * distance * _moveDistance;
                smooth = _offsetActiveSmooth;
                
                // Any aim input re-arms the hold timer, so the reset countdown only starts once
                // input stops.
                _timeToReset = _resetTime;
            }
            else
            {
                // The target stays at the held offset until the timer goes negative. With a 0.3 s
                // reset time this takes about 0.3 s of frames with no input.
                if(_timeToReset < 0f)
                {
                    targetOffset = Vector3.zero;
                }
                
                _timeToReset -= Time.deltaTime;

                smooth = _offsetResetSmooth;
            }
            
            _offset = Vector3.SmoothDamp(_offset, targetOffset, ref _offsetVelocity, smooth);
            return _offset;
        }
    }
}
