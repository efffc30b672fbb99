/*
 * Sizes and positions an overlay image relative to its parent rect, then loads its sprite from
 * Resources. Start caches both rects and hides the image, so Apply relies on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game.ToastNotification
{
    public class OverlayIconView : MonoBehaviour
    {
        #region  Fields

        [SerializeField] private Image _icon;
        private RectTransform _rt;
        private RectTransform _parentRt; 
        
        #endregion

        private void Start()
        {
            _rt = _icon.GetComponent<RectTransform>();
            _parentRt = _icon.transform.parent.GetComponent<RectTransform>();
            
            _icon.enabled = false;
        }

        public void Apply(OverlayIcon settings)
        {
            // Fractions scale the parent's sizeDelta. For example, RelativeSize (0.5, 0.5) on a
            // 100x80 parent gives 50x40. The position below is scaled the same way.
            _rt.sizeDelta = new Vector2(settings.RelativeSize.x * _parentRt.sizeDelta.x,
                                        settings.RelativeSize.y * _parentRt.sizeDelta.y);
            
            _rt.anchoredPosition = new Vector2(settings.RelativePosition.x * _parentRt.sizeDelta.x,
                                               settings.RelativePosition.y * _parentRt.sizeDelta.y);

            var sprite = Resources.Load<Sprite>(settings.IconPath);
            
            _icon.sprite = sprite;
            // If no sprite loads from the path, the image stays hidden.
            _icon.enabled = sprite != null;
        }
    }
}
