/*
 * Zenject MemoryPool that gives each new item a reference to this pool and calls Reinitialize each
 * time an item is spawned.
 */
using Zenject;

namespace NORLAVEX.Pool
{
    public class ZenjectMemoryPool<T> : MemoryPool<T> where T : IZenjectPoolItem<T>
    {
        protected override void OnSpawned(T item)
        {
            item.Reinitialize();
        }

        protected override void OnCreated(T item)
        {
            item.InitItem(this);
        }
    }
}
