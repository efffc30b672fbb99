/*
 * Zenject pool that reuses DamagePointsView components instead of instantiating new ones.
 */
using NORLAVEX.UI.Game;
using Zenject;

namespace NORLAVEX.Pool
{
    public class DamagePointsPool : MonoMemoryPool<DamagePointsView>
    {
    
    }
}
