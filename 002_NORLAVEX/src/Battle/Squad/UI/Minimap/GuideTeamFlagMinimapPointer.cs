/*
 * Minimap pointer shown as a tinted direction image, with a force-hide flag that makes Show do
 * nothing until it is cleared. Show ignores its rotation argument, so only visibility changes
 * here.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap.Pointer;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Battle.Squad.UI.Minimap
{
    public sealed class GuideTeamFlagMinimapPointer : ViewPresenter, IMinimapPointer
    {
        [UsedImplicitly]
        [SerializeField]
        private Image _directionImage;

        private bool _forceHide;

        public void SetColor(Color color)
        {
            _directionImage.color = color;
        }

        public void Show(Vector3 rotation)
        {
            if (_forceHide)
                return;

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            // The IsDestroy check keeps the gameObject from being touched after destruction.
            if (!IsDestroy)
            {
                gameObject.SetActive(false);
            }
        }

        public void ForceHide(bool value)
        {
            _forceHide = value;

            // Only an object already active in the hierarchy is toggled, so clearing the flag does
            // not re-show a hidden pointer; the next Show does.
            if (!IsDestroy && gameObject.activeInHierarchy)
            {
                gameObject.SetActive(!value);
            }
        }
    }
}
