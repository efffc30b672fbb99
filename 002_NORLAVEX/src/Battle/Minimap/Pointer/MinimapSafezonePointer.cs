/*
 * Minimap pointer toward the safe zone. It turns to a given rotation and shows a row of dots that
 * grows with distance. A force-hide flag set by ForceHide stops Show from activating it.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Battle.Minimap.Pointer
{
    public class MinimapSafezonePointer : ViewPresenter, IMinimapPointer
    {
        private const int MaxMapDistance = 25;
        private const string Dot = ".";
        private const string MaxDots = "..........";
        [UsedImplicitly] [SerializeField] private Text _pointetText;

        private bool _forceHide;
        private string _lastResult = string.Empty;

        public void Show(Vector3 rotation)
        {
            if (_forceHide) return;

            transform.rotation = Quaternion.Euler(rotation);
            gameObject.SetActive(true);
        }

        public void Show(float distanceTo, Vector3 rotation)
        {
            if (distanceTo > MaxMapDistance)
            {
                _pointetText.text = MaxDots;
            }
            else
            {
                _lastResult = string.Empty;
                // Adds one dot for each started 2.5 units. Distance 7 runs i = 0, 1 and 2 below
                // 2.8, giving three dots. Distance 25 gives ten dots, matching MaxDots, and
                // distance 0 gives none.
                for (var i = 0; i < distanceTo / 2.5; i++)
                {
                    _lastResult += Dot;
                }

                _pointetText.text = _lastResult;
            }

            Show(rotation);
        }

        public void Hide()
        {
            if (IsDestroy)
            {
                return;
            }

            gameObject.SetActive(false);
        }

        public void ForceHide(bool value)
        {
            _forceHide = value;
            // The flag is stored even when the pointer is inactive, but nothing is toggled then.
            // ForceHide(false) therefore does not show the pointer until the next Show.
            if (IsDestroy || !gameObject.activeInHierarchy)
            {
                return;
            }

            gameObject.SetActive(!value);
        }
    }
}
