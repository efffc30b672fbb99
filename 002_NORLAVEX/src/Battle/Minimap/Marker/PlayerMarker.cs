/*
 * Switches the player marker between a world-map look and a minimap look, each with its own game
 * object and pointer transform.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Battle.Minimap.Marker
{
    public class PlayerMarker : MonoBehaviour
    {
        [UsedImplicitly] [SerializeField] private GameObject _worldModeGameObject;
        [UsedImplicitly] [SerializeField] private GameObject _minimapModeGameObject;

        [UsedImplicitly] [SerializeField] private Transform _worldModePointerTransform;
        [UsedImplicitly] [SerializeField] private Transform _minimapModePointerTransform;

        public Transform PointerTransform => _worldMapMode ? _worldModePointerTransform : _minimapModePointerTransform;

        private bool _worldMapMode;

        public void SetWorldMapMode(bool status)
        {
            _worldMapMode = status;
            _worldModeGameObject.SetActive(status);
            _minimapModeGameObject.SetActive(!status);
            // Only minimap mode resets the marker's local scale and position; world-map mode keeps
            // whatever transform it already has.
            if (status) return;
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
        }
    }
}
