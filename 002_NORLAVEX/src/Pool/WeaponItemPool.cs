/*
 * Zenject pool that reuses WeaponListItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.BattleInfo.Weapons;
using Zenject;

namespace NORLAVEX.Pool
{
    public class WeaponItemPool : MonoMemoryPool<WeaponListItem>
    {
    }
}
