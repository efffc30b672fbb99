/*
 * Pooled minimap marker for a shot at a 2D position. Show fades three images in over one second.
 * OnShow then fades them out over one second while the top and bottom images move 8 units apart.
 * Hide returns the marker to its pool and reports the position through OnHide, so a full cycle
 * takes two seconds.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Minimap.Marker
{
    public class ShootMarker : MonoBehaviour
    {
        private const float ShowTime = 1f;
        private const float HideTime = 1f;

        [Inject] private readonly ShootMarkersPool _shootMarkersPool;
        [UsedImplicitly] [SerializeField] private UnityEngine.UI.Image _centerImage;
        [UsedImplicitly] [SerializeField] private UnityEngine.UI.Image _topImage;
        [UsedImplicitly] [SerializeField] private UnityEngine.UI.Image _bottomImage;

        private Vector3 _topImagePosition;
        private Vector3 _bottomImagePosition;
        public Action<Vector2> OnHide { get; set; }


        private Vector2 _position;

        public bool IsInit { get; private set; }

        public void Show(Vector2 position)
        {
            // The first Show records the resting positions of the top and bottom images. Later
            // cycles restore them, because each cycle moves those images away.
            if (!IsInit)
            {
                IsInit = true;
                _topImagePosition = _topImage.transform.localPosition;
                _bottomImagePosition = _bottomImage.transform.localPosition;
            }

            _position = position;
            // Sets every alpha to 0 and puts the top and bottom images back, so the fade-in starts
            // invisible even on a reused marker.
            SetDefaults();
            transform.localPosition = position;
            gameObject.SetActive(true);
            _topImage.DOFade(1f, ShowTime);
            _bottomImage.DOFade(1f, ShowTime);
            _centerImage.DOFade(1f, ShowTime).OnComplete(OnShow);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            _shootMarkersPool.Despawn(this);
            // Invoked after the despawn with the position given to Show, so a listener learns
            // which position's marker ended.
            OnHide?.Invoke(_position);
        }

        private void OnShow()
        {
            _topImage.DOFade(0f, HideTime);
            _bottomImage.DOFade(0f, HideTime);
            _topImage.transform.DOLocalMoveY(_topImage.transform.localPosition.y + 8f, HideTime);
            _bottomImage.transform.DOLocalMoveY(_bottomImage.transform.localPosition.y - 8f, HideTime);
            // Only the center image's fade-out triggers Hide; the other tweens run for the same
            // duration.
            _centerImage.DOFade(0f, HideTime).OnComplete(Hide);
        }

        private void SetDefaults()
        {
            var centerColor = _centerImage.color;
            var topColor = _topImage.color;
            var bottomColor = _bottomImage.color;

            _centerImage.color = new Color(centerColor.r, centerColor.g, centerColor.b, 0f);
            _topImage.color = new Color(topColor.r, topColor.g, topColor.b, 0f);
            _bottomImage.color = new Color(bottomColor.r, bottomColor.g, bottomColor.b, 0f);

            _topImage.transform.localPosition = _topImagePosition;
            _bottomImage.transform.localPosition = _bottomImagePosition;
        }
    }
}
