/*
 * Minimap pointer for a squad member that picks a marker sprite by team color and fades with
 * DOTween instead of switching off. Show activates the object, applies the rotation, and fades
 * alpha to 1 over half a second. Hide fades alpha to 0 over 0.2 seconds but leaves the object
 * active.
 */
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap.Pointer;
using NORLAVEX.Squad.Model;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Battle.Squad.UI.Minimap
{
    public class MinimapSquadMemberPointer : MonoBehaviour, IMinimapPointer
    {
        private const float ShowTime = 0.5f;
        private const float HideTime = 0.2f;

        [UsedImplicitly]
        [SerializeField]
        private Image _directionImage;

        [UsedImplicitly]
        [SerializeField]
        private Sprite _blueMarker;
        [UsedImplicitly]
        [SerializeField]
        private Sprite _magentaMarker;
        [UsedImplicitly]
        [SerializeField]
        private Sprite _redMarker;

        public void Initialize(TeamMemberColor color)
        {
            // Any color other than the three listed keeps the current sprite.
            switch (color)
            {
                case TeamMemberColor.Blue:
                    _directionImage.sprite = _blueMarker;
                    break;
                case TeamMemberColor.Magenta:
                    _directionImage.sprite = _magentaMarker;
                    break;
                case TeamMemberColor.Red:
                    _directionImage.sprite = _redMarker;
                    break;
            }
        }

        public void Show(Vector3 rotation)
        {
            gameObject.SetActive(true);
            transform.rotation = Quaternion.Euler(rotation);
            // Killing running tweens first stops a Show during a Hide fade, or the reverse, from
            // running two fades at once; the new fade starts from the current alpha.
            _directionImage
                .DOKill();
            _directionImage
                .DOFade(1f, ShowTime);
        }

        public void Hide()
        {
            _directionImage
                .DOKill();
            _directionImage
                .DOFade(0f, HideTime);
        }
    }
}
