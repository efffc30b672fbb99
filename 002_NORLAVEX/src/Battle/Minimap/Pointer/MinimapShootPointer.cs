/*
 * Pooled minimap pointer for a shot direction. Show rotates it, makes both images transparent and
 * fades them in over 0.5 seconds. OnShow then waits one second and fades them out over 0.5
 * seconds. After that, Hide returns the pointer to the pool and passes the stored z rotation to
 * OnHide.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Minimap.Pointer
{
    public class MinimapShootPointer : MonoBehaviour, IMinimapPointer
    {
        private const float ShowTime = 0.5f;
        private const float WaitTime = 1f;
        private const float HideTime = 0.5f;

        [Inject] private MinimapShootPointersPool _minimapShootPointersPool;

        [UsedImplicitly] [SerializeField] private UnityEngine.UI.Image _centerImage;
        [UsedImplicitly] [SerializeField] private UnityEngine.UI.Image _directionImage;

        private float _rotation;
        public bool IsInit { get; private set; }
        public Action<float> OnHide { get; set; }

        public void Show(Vector3 rotation)
        {
            IsInit = true;
            // Only the z angle is kept, since that is the value OnHide reports.
            _rotation = rotation.z;
            var centerColor = _centerImage.color;
            _centerImage.color = new Color(centerColor.r, centerColor.g, centerColor.b,
                0f);
            var directionColor = _directionImage.color;
            _directionImage.color = new Color(directionColor.r, directionColor.g, directionColor.b, 0f);
            gameObject.SetActive(true);
            transform.rotation = Quaternion.Euler(rotation);
            _centerImage.DOFade(1f, ShowTime);
            _directionImage.DOFade(1f, ShowTime).OnComplete(OnShow);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            _minimapShootPointersPool.Despawn(this);
            OnHide?.Invoke(_rotation);
        }

        private void OnShow()
        {
            _centerImage.DOFade(0f, HideTime).SetDelay(WaitTime);
            // Only the direction image's fade-out ends the cycle, about two seconds after Show.
            _directionImage.DOFade(0f, HideTime).SetDelay(WaitTime).OnComplete(Hide);
        }
    }
}
