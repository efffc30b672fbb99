using JetBrains.Annotations;
using NORLAVEX.Pool;
using UnityEngine;

namespace NORLAVEX.Aim
{
    /// <summary>
    /// Ground circle of a grenade: while aiming it follows the aim point with a trail of dots from
    /// the thrower; after a throw it marks the blast area until HideCircle's delay runs out, fades
    /// out over fadeOutTime and returns to its pool.
    /// </summary>
    public class GrenadeCircle : MonoBehaviour, IItemPool<GrenadeCircle>
    {
        public float fadeInTime = 0.3f;
        public float fadeOutTime = 1f;

        [SerializeField, UsedImplicitly]
        private Transform _circle;

        [SerializeField, UsedImplicitly]
        private Transform[] _dots;

        [SerializeField, UsedImplicitly]
        private Color _cancelColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        private Color _color = Color.white;
        private bool _cancel;
        private bool _aim;
        private float _radius = 1f;
        private float _alpha;
        private float _fadeDirection;
        private float _hideDelay;
        private bool _hiding;

        public PoolItems<GrenadeCircle> Pool { get; set; }

        public float Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                var target = _circle != null ? _circle : transform;
                target.localScale = new Vector3(2f * value, 1f, 2f * value);
            }
        }

        /// <summary>
        /// Current colour with the fade applied.
        /// </summary>
        public Color CurrentColor
        {
            get
            {
                var color = _cancel ? _cancelColor : _color;
                color.a *= _alpha;
                return color;
            }
        }

        public void SetColor(Color color)
        {
            _color = color;
        }

        public void SetCancel(bool cancel)
        {
            _cancel = cancel;
        }

        /// <summary>
        /// Fades the circle in; aim says whether the dot trail is shown.
        /// </summary>
        public void ShowCircle(bool aim)
        {
            _aim = aim;
            _hiding = false;
            _fadeDirection = 1f;
            SetDotsActive(aim);
        }

        /// <summary>
        /// Starts the fade out after delay seconds.
        /// </summary>
        public void HideCircle(float delay)
        {
            _hideDelay = delay;
            _hiding = true;
        }

        /// <summary>
        /// Lays the dots evenly on the line from the thrower, distance back along direction, to the
        /// circle.
        /// </summary>
        public void UpdateDots(Vector3 direction, float distance)
        {
            if (_dots == null || !_aim)
            {
                return;
            }

            var back = direction.sqrMagnitude > 0f ? -direction.normalized : Vector3.zero;
            for (var i = 0; i < _dots.Length; i++)
            {
                var part = (i + 1f) / (_dots.Length + 1f);
                _dots[i].position = transform.position + back * distance * part;
            }
        }

        public void Init()
        {
            _alpha = 0f;
            _cancel = false;
            _hiding = false;
        }

        public void RemoveObject()
        {
            _hiding = false;
            Pool.PutBack(this);
        }

        private void Update()
        {
            if (_hiding && _fadeDirection >= 0f)
            {
                _hideDelay -= Time.deltaTime;
                if (_hideDelay <= 0f)
                {
                    _fadeDirection = -1f;
                }
            }

            var fadeTime = _fadeDirection > 0f ? fadeInTime : fadeOutTime;
            _alpha = fadeTime > 0f
                ? Mathf.Clamp01(_alpha + _fadeDirection * Time.deltaTime / fadeTime)
                : (_fadeDirection > 0f ? 1f : 0f);

            if (_hiding && _fadeDirection < 0f && _alpha <= 0f)
            {
                RemoveObject();
            }
        }

        private void SetDotsActive(bool active)
        {
            if (_dots == null)
            {
                return;
            }

            for (var i = 0; i < _dots.Length; i++)
            {
                _dots[i].gameObject.SetActive(active);
            }
        }
    }
}
