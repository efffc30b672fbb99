/*
 * Minimap pointer drawn as rotated text whose dot count grows with distance to the target. Show
 * with a distance sets the text first and then calls the plain Show, which applies the rotation
 * and activates the object unless force-hide is set. Hide and ForceHide mirror the flag pointer
 * and skip destroyed objects.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap.Pointer;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Battle.Squad.UI.Minimap
{
    public sealed class GuideTeamMinimapPointer : ViewPresenter, IMinimapPointer
    {
        /// <summary>
        /// Distances above this show the full ten-dot string.
        /// </summary>
        private const int MaxMapDistance = 25;
        private const string Dot = ".";
        private const string MaxDots = "..........";

        [SerializeField]
        [UsedImplicitly]
        private Text _pointetText;

        private bool _forceHide;
        private string _lastResult;

        public void SetColor(Color color)
        {
            _pointetText.color = color;
        }

        public void Show(Vector3 rotation)
        {
            if (_forceHide)
                return;

            transform.rotation = Quaternion.Euler(rotation);
            gameObject.SetActive(true);
        }

        public void Show(float distanceTo, Vector3 rotation)
        {
            if (distanceTo > MaxMapDistance)
            {
                // The text is updated even while force-hidden, because the flag is checked only in
                // Show(rotation).
                _pointetText.text = MaxDots;
            }
            else
            {
                _lastResult = string.Empty;

                // One dot is added per started 2.5 units. Distance 6 gives 6 / 2.5 = 2.4, so i
                // runs 0, 1, 2 and the text is three dots; 25 gives ten dots, matching MaxDots; 0
                // gives empty text.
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
            if (!IsDestroy)
            {
                gameObject.SetActive(false);
            }
        }

        public void ForceHide(bool value)
        {
            _forceHide = value;

            // Same visibility rule as the flag pointer: a hidden pointer is not re-shown by
            // clearing the flag.
            if (!IsDestroy && gameObject.activeInHierarchy)
            {
                gameObject.SetActive(!value);
            }
        }
    }
}
