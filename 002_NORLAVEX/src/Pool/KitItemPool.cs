/*
 * Zenject pool that reuses KitListItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.BattleInfo.Kits;
using Zenject;

namespace NORLAVEX.Pool
{
    public class KitItemPool : MonoMemoryPool<KitListItem>
    {
    }
}
