/*
 * Follows a target transform each LateUpdate. It places the camera at the target plus a smoothed
 * TargetOffset, plus the sum of all registered offset behaviours, clamped inside a CameraEdge's
 * bounds when one exists. The scale behaviours' sum plus _scale stretches BaseVector3 into the
 * next TargetOffset. Mouse-wheel zoom and a decaying rotational shake run in the same pass. Start
 * must run before Init or the Add/Remove methods, because it creates the behaviour lists. Nothing
 * moves until a target is set.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.Camera.OffsetBehaviours;
using NORLAVEX.Core.Camera.ScaleBehaviours;
using NORLAVEX.Core.Camera.Settings;
using Design.Model.Entity.Settings;
using UnityEngine;

namespace NORLAVEX.Core.Camera
{
    public class TopDownCamera : MonoBehaviour, ITopDownCamera
    {
        private const float DefaultShakeAmount = 1f;
        private const float DefaultShakeDuration = 0.2f;
        /// <summary>
        /// Caps the combined start amount of overlapping shakes; durations have no cap.
        /// </summary>
        private const float MaxShakeAmount = 1f;

        private CameraEdge _cameraEdge;
        
        [SerializeField] private CameraSettings _cameraSettings;
        [SerializeField] private ZoomSettings _zoomSettings;
        [SerializeField] private Transform _audioListenerTransform;
        [SerializeField] private Vector3 _audioListenerOffset;

        /// <summary>
        /// Direction that TargetOffset is scaled along. A total scale of 10 targets an offset of
        /// BaseVector3 × 10.
        /// </summary>
        public Vector3 BaseVector3 = new Vector3(0.0f, 0.8192f, -0.5736f);
        private float _positionSmoothTime = 0.1f;
        private Vector3 _positionVelocity = Vector3.zero;
        private float _offsetSmoothTime = 0.1f;
        private Vector3 _offsetVelocity = Vector3.zero;

        private List<IOffsetBehaviour> _offsetBehaviours;
        private List<IScaleBehaviour> _scaleBehaviours;

        /// <summary>
        /// Cached once in Start, so a later aspect change does not affect edge clamping.
        /// </summary>
        private float _aspect;
        private float _scale;

        /// <summary>
        /// The _start values record each shake's full size and length. _shakeAmount and
        /// _shakeDuration decay from them while the shake plays.
        /// </summary>
        private float _startShakeAmount;
        private float _shakeAmount;
        private float _startShakeDuration;
        private float _shakeDuration;

        public CameraSettings CameraSettings
        {
            get => _cameraSettings;
            set => _cameraSettings = value;
        }

        public ZoomSettings ZoomSettings
        {
            get => _zoomSettings;
            set => _zoomSettings = value;
        }

        public Transform AudioListenerTransform
        {
            get => _audioListenerTransform;
            set => _audioListenerTransform = value;
        }
        
        public Vector3 AudioListenerOffset
        {
            get => _audioListenerOffset;
            set => _audioListenerOffset = value;
        }
        
        /// <summary>
        /// Calling this before Start fails, because _offsetBehaviours is only created in Start.
        /// Each call adds another MoveOffsetBehaviour.
        /// </summary>
        public virtual void Init(Transform target, ClientCameraSettings settings)
        {
            CameraSettings.Target = target;
            _cameraEdge = FindObjectOfType<CameraEdge>();
            _offsetBehaviours.Add(new MoveOffsetBehaviour(settings));
        }

        /// <summary>
        /// Base distance along BaseVector3, added to the scale behaviours' sum in LateUpdate.
        /// </summary>
        public void SetScale(float scale)
        {
            _scale = scale;
        }
        
        public void AddOffsetBehaviour(IOffsetBehaviour offsetBehaviour)
        {
            _offsetBehaviours.Add(offsetBehaviour);
        }

        public void RemoveOffsetBehaviour(IOffsetBehaviour offsetBehaviour)
        {
            _offsetBehaviours.Remove(offsetBehaviour);
        }

        public void AddScaleBehaviour(IScaleBehaviour scaleBehaviour)
        {
            _scaleBehaviours.Add(scaleBehaviour);
        }

        public void RemoveScaleBehaviour(IScaleBehaviour scaleBehaviour)
        {
            _scaleBehaviours.Remove(scaleBehaviour);
        }

        public void Shake()
        {
            Shake(DefaultShakeAmount, DefaultShakeDuration);
        }
        
        /// <summary>
        /// Overlapping shakes add up. With a start amount of 0.7, a new amount of 1 is cut to 0.3,
        /// so the total is 1.0. Once at the cap, new shakes only extend the duration.
        /// </summary>
        public void Shake(float amount, float duration)
        {
            if (_startShakeAmount + amount > MaxShakeAmount)
            {
                amount = MaxShakeAmount - _startShakeAmount;
            }
            
            _startShakeAmount += amount;
            _startShakeDuration += duration;
            _shakeAmount += amount;
            _shakeDuration += duration;
        }

        /// <summary>
        /// Snaps straight to the clamped follow position without smoothing or behaviour offsets. It
        /// needs a non-null Target, since GetCameraPosition reads its position.
        /// </summary>
        public void Reset()
        {
            transform.position = GetCameraPosition();
        }
        
        public Vector3 TargetPosition
        {
            get
            {
                if (CameraSettings.Target != null)
                {
                    return CameraSettings.Target.position;
                }
                
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Resets shake state, centers the zoom target, caches the aspect ratio, fixes the clip
        /// planes to 0.1 and 50, and creates the behaviour lists.
        /// </summary>
        protected virtual void Start()
        {
            _shakeAmount = 0f;
            _shakeDuration = 0f;
            ZoomSettings.Initialize();
            
            _aspect = CameraSettings.Camera.aspect;
            
            CameraSettings.Camera.nearClipPlane = 0.1f;
            CameraSettings.Camera.farClipPlane = 50f;

            _offsetBehaviours = new List<IOffsetBehaviour>();
            _scaleBehaviours = new List<IScaleBehaviour>();
        }
        
        [UsedImplicitly]
        private void LateUpdate()
        {
            // With no target, the whole update is skipped, including shake decay, so an active
            // shake resumes when a target appears.
            if (CameraSettings.Target == null)
            {
                return;
            }

            if (ZoomSettings.Enabled)
            {
                Zoom();
            }
            // Each offset behaviour is polled once per frame, which advances its internal timers.
            var targetOffset = Vector3.zero;

            for (var i = 0; i < _offsetBehaviours.Count; i++)
            {
                targetOffset += _offsetBehaviours[i].GetOffset();
            }

            // GetCameraPosition uses TargetOffset from the previous frame, because TargetOffset is
            // only updated further down.
            var targetPosition = GetCameraPosition() + targetOffset;
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition,
                ref _positionVelocity, _positionSmoothTime);

            var targetScale = 0f;
            for(var i = 0; i < _scaleBehaviours.Count; i++)
            {
                targetScale += _scaleBehaviours[i].GetScale();
            }
            
            // The variable is reused: it now holds the wanted TargetOffset, for example
            // BaseVector3 × (5 + 2) for _scale 5 and a scale sum of 2.
            targetOffset = BaseVector3 * (_scale + targetScale);
            CameraSettings.TargetOffset = Vector3.SmoothDamp(CameraSettings.TargetOffset, targetOffset, ref _offsetVelocity, _offsetSmoothTime);

            // The listener's local position moves opposite to the smoothed TargetOffset, on top of
            // the fixed AudioListenerOffset.
            AudioListenerTransform.localPosition = AudioListenerOffset - CameraSettings.TargetOffset;
            OnShake();
        }

        

        /// <summary>
        /// Keeps the view inside the edge bounds, using orthographicSize × aspect as the half-width
        /// on X and orthographicSize as the half-depth on Z. With min.x = −20, size 5 and aspect 2,
        /// x is raised to at least −10.
        /// </summary>
        private Vector3 GetCameraPosition()
        {
            var result = CameraSettings.Target.position + CameraSettings.TargetOffset;

            if (_cameraEdge != null)
            {
                var cameraEdgeBounds = _cameraEdge.Bounds;
                var orthographicSize = CameraSettings.Camera.orthographicSize;
                
                if (result.x < cameraEdgeBounds.min.x + orthographicSize * _aspect)
                {
                    result.x = cameraEdgeBounds.min.x + orthographicSize * _aspect;
                }
                else if (result.x > cameraEdgeBounds.max.x - orthographicSize * _aspect)
                {
                    result.x = cameraEdgeBounds.max.x - orthographicSize * _aspect;
                }

                if (result.z < cameraEdgeBounds.min.z + orthographicSize)
                {
                    result.z = cameraEdgeBounds.min.z + orthographicSize;
                }
                else if (result.z > cameraEdgeBounds.max.z - orthographicSize)
                {
                    result.z = cameraEdgeBounds.max.z - orthographicSize;
                }
            }

            return result;
        }

        /// <summary>
        /// Scrolling up lowers the target and scrolling down raises it. The field of view then
        /// moves a Speed × deltaTime fraction of the remaining gap each frame.
        /// </summary>
        private void Zoom()
        {
            var scrollAxis = Input.GetAxis("Mouse ScrollWheel");
            
            if (scrollAxis > 0f)
            {
                ZoomSettings.Decrease();
            }
            else if (scrollAxis < 0f)
            {
                ZoomSettings.Increase();
            }
            
            CameraSettings.Camera.fieldOfView = Mathf.Lerp(CameraSettings.Camera.fieldOfView, ZoomSettings.Target,
                ZoomSettings.Speed * Time.deltaTime);
        }
        
        /// <summary>
        /// The rotation uses Euler angles in degrees from a random point in a sphere of radius
        /// _shakeAmount, with z (roll) zeroed. The amount fades linearly: with a start of 1 and 0.2
        /// s, after 0.1 s it is 0.5.
        /// </summary>
        private void OnShake()
        {
            if (_shakeDuration > 0.01f)
            {
                var shakePosition = Random.insideUnitSphere * _shakeAmount;
                shakePosition.z = 0f;
                
                // _startShakeDuration is never below _shakeDuration, since both grow by the same
                // amount and are only reset together, so this ratio stays in (0, 1].
                var progress = _shakeDuration / _startShakeDuration;
                _shakeAmount = _startShakeAmount * progress;

                _shakeDuration = Mathf.Max(_shakeDuration - Time.deltaTime, 0f);
                transform.localRotation = Quaternion.Euler(shakePosition);
            }
            else
            {
                // Below 0.01 s remaining, all shake state is cleared so the next Shake starts
                // fresh from the full cap.
                transform.localRotation = Quaternion.identity;
                _startShakeDuration = 0f;
                _startShakeAmount = 0f;
                _shakeAmount = 0f;
                _shakeDuration = 0f;
            }
        }
    }
}
