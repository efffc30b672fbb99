/*
 * Zenject pool that reuses MinimapMarker components instead of instantiating new ones.
 */
using NORLAVEX.Battle.Minimap.Marker;
using Zenject;

namespace NORLAVEX.Pool
{
    public class MinimapMarkerPool : MonoMemoryPool<MinimapMarker>
    {
        
    }
}
