using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Safezone
{
    /// <summary>
    /// The safe zone on the ground: one circle for the current zone and one for where it shrinks
    /// to, sized by diameter on x and z.
    /// </summary>
    public class SafezoneView : MonoBehaviour
    {
        [Inject] private readonly SafezoneManager _safezoneManager;

        [SerializeField] private Transform _currentCircle;
        [SerializeField] private Transform _nextCircle;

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

        private static void Place(Transform circle, SafezoneArea area)
        {
            circle.position = new Vector3(area.Center.x, 0f, area.Center.y);
            circle.localScale = new Vector3(area.Radius * 2f, 1f, area.Radius * 2f);
        }
    }
}
