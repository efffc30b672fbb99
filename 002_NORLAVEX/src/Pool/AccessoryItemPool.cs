/*
 * Zenject pool that reuses AccessoryListItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.BattleInfo.Accessories;
using Zenject;

namespace NORLAVEX.Pool
{
    public class AccessoryItemPool : MonoMemoryPool<AccessoryListItem>
    {
    }
}
