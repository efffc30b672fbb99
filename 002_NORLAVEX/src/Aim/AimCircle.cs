using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Aim
{
    /// <summary>
    /// Ground circle around the aiming unit that shows the auto-target range; its colour is the
    /// base colour unless the aim is being cancelled.
    /// </summary>
    public class AimCircle : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private Color _baseColor = new Color(1f, 1f, 1f, 0.5f);

        [SerializeField, UsedImplicitly]
        private Transform _circle;

        private float _radius = 1f;

        public Color BaseColor => _baseColor;

        public Color Color { get; set; }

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

        public void ShowCircle()
        {
            gameObject.SetActive(true);
        }

        public void HideCircle()
        {
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            Color = _baseColor;
        }
    }
}
