/*
 * Generic queue-backed pool of Unity components. GetItem dequeues an idle item, creating one first
 * if the queue is empty, then initialises and activates it. PutBack deactivates an item and queues
 * it again. Subclasses supply CreateItem and may refuse creation through CheckСreationPossibility,
 * in which case GetItem returns null. InitItem counts items created since the last Clear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NORLAVEX.Pool
{
    public abstract class PoolItems<T> where T : Component, IItemPool<T>
    {
        /// <summary>
        /// Counts idle items only; items handed out are not included.
        /// </summary>
        public int Size
        {
            get { return _container.Count; }
        }

        protected int InitItem { get; set; }

        private readonly Queue<T> _container;

        protected abstract T CreateItem();

        protected virtual bool CheckСreationPossibility
        {
            get { return true; }
        }

        public PoolItems()
        {
            _container = new Queue<T>();
        }

        public void PutBack(T item)
        {
            item.gameObject.SetActive(false);
            _container.Enqueue(item);
        }

        public T GetItem()
        {
            if (Size == 0)
                Create();

            // Reached when creation was refused; default(T) is null for component types.
            if (Size <= 0) return default(T);

            var item = _container.Dequeue();

            // Init runs before activation, so the item is set up before its object becomes active.
            item.Init();
            item.gameObject.SetActive(true);

            return item;
        }

        public void Clear()
        {
            // Drops queued items without destroying or deactivating them, and resets the count so
            // a capped pool may create again.
            _container.Clear();
            InitItem = 0;
        }

        public void Reset()
        {
            // Deactivates idle items only; items already handed out are untouched.
            foreach (var item in _container)
            {
                item.gameObject.SetActive(false);
            }
        }

        protected void PreCreatonItems(int preCreation)
        {
            if (preCreation <= 0)
                return;

            for (var i = 0; i < preCreation; i++)
                Create();
        }

        protected void Create()
        {
            if (!CheckСreationPossibility) return;

            var item = CreateItem();
            // Each created item keeps a reference back to this pool.
            item.Pool = this;
            _container.Enqueue(item);
            InitItem++;
        }
    }
}
