using UnityEngine;

namespace NORLAVEX.Terrain
{
    /// <summary>
    /// The loaded map's terrain: a grid of Width by Height tiles, each MetersPerTile metres wide.
    /// The one in the map scene is reachable through Instance while it lives.
    /// </summary>
    public class MobileTerrain : MonoBehaviour
    {
        [SerializeField] private int _width;
        [SerializeField] private int _height;
        [SerializeField] private float _metersPerTile = 1f;

        public static MobileTerrain Instance { get; private set; }

        public int Width => _width;

        public int Height => _height;

        public float MetersPerTile => _metersPerTile;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
