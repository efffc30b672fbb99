using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Safezone
{
    /// <summary>
    /// The safe zone on the minimap. It lies on the map, whose units are world metres, so a
    /// circle's local position is the zone centre and its size the zone diameter.
    /// </summary>
    public class MinimapSafezone : MonoBehaviour
    {
        [Inject] private readonly SafezoneManager _safezoneManager;

        [SerializeField] private RectTransform _currentCircle;
        [SerializeField] private RectTransform _nextCircle;

        /// <summary>
        /// Covers the whole map, given its width in metres.
        /// </summary>
        public void SetSize(float size)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
        }

        private void LateUpdate()
        {
            var announced = _safezoneManager.IsAnnounced;
            _currentCircle.gameObject.SetActive(announced);
            _nextCircle.gameObject.SetActive(announced);
            if (!announced)
            {
                return;
            }

            Place(_currentCircle, _safezoneManager.Current);
            Place(_nextCircle, _safezoneManager.Dst);
        }

        private static void Place(RectTransform circle, SafezoneArea area)
        {
            circle.localPosition = area.Center;
            circle.sizeDelta = new Vector2(area.Radius * 2f, area.Radius * 2f);
        }
    }
}
