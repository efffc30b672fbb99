/*
 * Zenject pool that reuses WorkshopListItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.Workshop;
using Zenject;

namespace NORLAVEX.Pool
{
    public class WorkshopItemPool : MonoMemoryPool<WorkshopListItem>
    {
    }
}
