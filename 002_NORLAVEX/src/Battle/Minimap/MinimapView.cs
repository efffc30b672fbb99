/*
 * Holds the minimap's scene references and zoom, sizes the map rect to the terrain, attaches the
 * map view, and switches its parts between minimap and world map display; the controller drives
 * it.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Minimap.Pointer;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Lobby.Room;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Battle.Minimap
{
    public class MinimapView : MonoBehaviour
    {
        [UsedImplicitly]
        [SerializeField, Range(0.6f, 15)] private float _scale = 3.75f;
        
        [UsedImplicitly]
        [SerializeField] private PlayerMarker _playerMarker;
        [UsedImplicitly]
        [SerializeField] private RectTransform _mapTransform;
        [UsedImplicitly]
        [SerializeField] private MinimapSafezonePointer _minimapSafezonePointer;
        [UsedImplicitly]
        [SerializeField] private MinimapMask _minimapMask;
        [UsedImplicitly]
        [SerializeField] private Button _touchButton;       

        private MapView _mapView;

        public Button TouchButton => _touchButton;
        public float Scale { get => _scale; set => _scale = value; }
        public MinimapMask MinimapMask => _minimapMask;

        public MinimapSafezonePointer MinimapSafezonePointer => _minimapSafezonePointer;
        public RectTransform MapTransform => _mapTransform;
        public PlayerMarker PlayerMarker => _playerMarker;
        public MapView MapView => _mapView;

        public void Awake()
        {
            // The safezone pointer starts hidden until the controller is told to show it.
            _minimapSafezonePointer.gameObject.SetActive(false);
        }

        public void Start()
        {
            _mapTransform.localScale = new Vector3(_scale, _scale, _scale);
        }

        /// <summary>
        /// Width and height are in map-local units; the map view is resized too, but only if SetMap
        /// has already run.
        /// </summary>
        public void InitializeSize(float width, float height)
        {
            _mapTransform.SetWidth(width);
            _mapTransform.SetHeight(height);
            
            if (_mapView != null)
            {
                _mapView.RectTransform.SetWidth(width);
                _mapView.RectTransform.SetHeight(height);
            }
        }
        
        /// <summary>
        /// Puts the map view into its minimap state and parents it under the map transform without
        /// keeping its world pose, so it takes on the map's scale.
        /// </summary>
        public void SetMap(MapView mapView)
        {
            _mapView = mapView;
            _mapView.SetMinimapState();
            _mapView.transform.SetParent(_mapTransform, false);
        }

        /// <summary>
        /// On the world map, forces the safezone pointer hidden and hides the rendered minimap
        /// image; the player marker switches its own mode.
        /// </summary>
        public void TransformToWorldMap(bool worldMap)
        {
            MinimapSafezonePointer.ForceHide(worldMap);
            MinimapMask.SetEnable(!worldMap);
            PlayerMarker.SetWorldMapMode(worldMap);
        }
    }
}
