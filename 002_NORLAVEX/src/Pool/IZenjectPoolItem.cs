/*
 * A self-typed pool item that receives its ZenjectMemoryPool and can be put back or reinitialized.
 */
namespace NORLAVEX.Pool
{
    public interface IZenjectPoolItem<T> where T : IZenjectPoolItem<T>
    {
        void InitItem(ZenjectMemoryPool<T> pool);
        void PutBack();
        void Reinitialize();
    }
}
