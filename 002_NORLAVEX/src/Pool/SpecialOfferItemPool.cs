/*
 * Zenject pool that reuses SpecialOfferItem components instead of instantiating new ones.
 */
using NORLAVEX.Lobby.Screens.Shop;
using Zenject;

namespace NORLAVEX.Pool
{
    public class SpecialOfferItemPool: MonoMemoryPool<SpecialOfferItem>
    {
    }
}
