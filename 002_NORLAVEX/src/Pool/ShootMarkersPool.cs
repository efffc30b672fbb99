/*
 * Zenject pool that reuses ShootMarker components instead of instantiating new ones.
 */
using NORLAVEX.Battle.Minimap.Marker;
using Zenject;

namespace NORLAVEX.Pool
{
    public class ShootMarkersPool : MonoMemoryPool<ShootMarker>
    {
        
    }
}
