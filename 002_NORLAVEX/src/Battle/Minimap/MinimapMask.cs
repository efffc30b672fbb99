/*
 * Holds the minimap's objects container and the image that shows its render texture, so the
 * controller can hide that image on the world map.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Battle.Minimap
{
    public class MinimapMask : MonoBehaviour
    {
        [SerializeField] private GameObject _visual;
        [SerializeField] private GameObject _renderedImage;
        
        [UsedImplicitly]
        [SerializeField] private MinimapRenderer _mapRenderer;

        public GameObject MapObjectsContainer => _visual;
        public MinimapRenderer MapRenderer => _mapRenderer;

        public void SetEnable(bool status)
        {
            _renderedImage.SetActive(status);
        }
    }
}
