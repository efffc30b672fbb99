/*
 * Abstract base that keeps two dictionaries, id to item and item to id, which RegisterItem writes
 * together so either side can be looked up. Subclasses supply OnInitialize and OnDispose. Zenject
 * calls Initialize after injection because of its Inject attribute, and Dispose forwards to
 * OnDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace NORLAVEX.Battle.Mapping
{
    public abstract class IdMapper<T> : IDisposable, IIdMapper<T> where T : class
    {
        private readonly Dictionary<int, T> _itemById;
        private readonly Dictionary<T, int> _idByItem;

        public Dictionary<int, T> ItemById => _itemById;
        public Dictionary<T, int> IdByItem => _idByItem;

        protected IdMapper()
        {
            _idByItem = new Dictionary<T, int>();
            _itemById = new Dictionary<int, T>();
        }

        [Inject]
        public void Initialize()
        {
            OnInitialize();
        }

        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// Returns -1 only for a null item; for a non-null item that was never registered it
        /// returns 0, because TryGetValue resets its out value to default on a miss.
        /// </summary>
        public int GetId(T item)
        {
            int id = -1;

            if (item != null)
            {
                _idByItem.TryGetValue(item, out id);
            }

            return id;
        }

        public T GetItem(int id)
        {
            T item = default;
            _itemById.TryGetValue(id, out item);
            return item;
        }

        /// <summary>
        /// Needs at least one item: with none, Next(0, 0) yields 0 and ElementAt throws.
        /// </summary>
        public T GetRandomItem()
        {
            var item = _itemById.ElementAt(new Random().Next(0, _itemById.Count)).Value;
            return item;
        }

        protected void RegisterItem(int id, T item)
        {
            _idByItem[item] = id;
            _itemById[id] = item;
        }

        protected void Unregister(int id)
        {
            T item = default;
            _itemById.TryGetValue(id, out item);
            Remove(id, item);
        }

        protected void Unregister(T item)
        {
            int id = -1;
            _idByItem.TryGetValue(item, out id);
            Remove(id, item);
        }

        private void Remove(int id, T item)
        {
            _itemById.Remove(id);
            _idByItem.Remove(item);
        }

        protected abstract void OnInitialize();
        protected abstract void OnDispose();
    }
}
