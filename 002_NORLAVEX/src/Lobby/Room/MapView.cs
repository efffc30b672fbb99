/*
 * Holds a map's UI references and three offset-and-scale configs: spawn selection, minimap and
 * world map. MapSpawnPointSelector and MapPositionConverter read the image rect, the mask and the
 * spawn config. SetMinimapState reuses the same view as a minimap.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Room
{
    public class MapView : MonoBehaviour
    {
        public const float WorldMapItemsScale = .4f;

        [SerializeField] private Config _spawnMapConfig;
        [SerializeField] private Config _minimapConfig;
        [SerializeField] private Config _worldMapConfig;
        [SerializeField, UsedImplicitly] private Image _mask;
        [SerializeField, UsedImplicitly] private Image _mapImage;
        [SerializeField, UsedImplicitly] private RectTransform _mapImageRectTransform;

        private RectTransform _rectTransform;

        public RectTransform MapImageRectTransform => _mapImageRectTransform;
        public RectTransform RectTransform => _rectTransform;

        public Config SpawnMapConfig => _spawnMapConfig;

        public Config MinimapConfig => _minimapConfig;

        public Config WorldMapConfig => _worldMapConfig;

        public Image Mask => _mask;

        /// <summary>
        /// For minimap use the mask is hidden, the image is drawn at 70% alpha, and the transform
        /// is scaled uniformly and moved by the minimap config.
        /// </summary>
        public void SetMinimapState()
        {
            _mask.gameObject.SetActive(false);
            _mapImage.color = new Color(1, 1, 1, 0.7f);
            transform.localScale = new Vector2(_minimapConfig.ScaleFactor, _minimapConfig.ScaleFactor);
            transform.localPosition = _minimapConfig.Offset;
        }

        private void Awake()
        {
            // RectTransform stays null until Awake has run, so callers must not read it earlier.
            _rectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Offset and scale pair. In spawn use, mask pixel coordinates are multiplied by
        /// ScaleFactor and then Offset is added.
        /// </summary>
        [Serializable]
        public class Config
        {
            [SerializeField, UsedImplicitly] private Vector2 _offset;
            [SerializeField, UsedImplicitly] private float _scaleFactor;

            public Vector2 Offset => _offset;

            public float ScaleFactor => _scaleFactor;
        }
    }
}
