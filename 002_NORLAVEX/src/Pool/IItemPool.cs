/*
 * A pooled Unity component that holds its PoolItems pool and can initialize or remove itself.
 */
using UnityEngine;

namespace NORLAVEX.Pool
{
    public interface IItemPool<T> where T : Component, IItemPool<T>
    {
        PoolItems<T> Pool { get; set; }

        void RemoveObject();

        void Init();
    }
}
