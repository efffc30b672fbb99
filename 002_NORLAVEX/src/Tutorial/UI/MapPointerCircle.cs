using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.UI
{
    /// <summary>
    /// The circle the map pointer draws around a place on the minimap: sized from Radius (map
    /// units, the map is in world metres) and faded in and out over FadeTime.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class MapPointerCircle : MonoBehaviour
    {
        private Image _image;

        public float FadeTime { get; set; }
        public float Radius { get; set; }

        public void ShowCircle()
        {
            Circle.rectTransform.sizeDelta = new Vector2(Radius * 2f, Radius * 2f);
            Circle.DOKill();
            Circle.DOFade(1f, FadeTime);
        }

        public void HideCircle()
        {
            Circle.DOKill();
            Circle.DOFade(0f, FadeTime);
        }

        private Image Circle => _image != null ? _image : (_image = GetComponent<Image>());
    }
}
