using UnityEngine;

namespace NORLAVEX.Core.Camera
{
    /// <summary>
    /// Scene marker for the area the battle camera may show; the camera keeps its view inside
    /// Bounds.
    /// </summary>
    public class CameraEdge : MonoBehaviour
    {
        [SerializeField] private Bounds _bounds;

        public Bounds Bounds => _bounds;
    }
}
