using System;
using System.Collections.Generic;
using UniRx;

namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// Holds up to Capacity items in the order they were put; Peek gives the first one, or null
    /// when the slot is empty. The item count can be observed.
    /// </summary>
    public abstract class Slot<T> : ISlot<T> where T : class
    {
        private readonly ReactiveCollection<T> _items;

        protected Slot(int capacity)
        {
            Capacity = capacity;
            _items = new ReactiveCollection<T>();
        }

        public int Capacity { get; }
        public int Count => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool IsFull => _items.Count >= Capacity;
        public IReadOnlyList<T> Items => _items;

        public IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false)
        {
            return _items.ObserveCountChanged(notifyCurrentCount);
        }

        public T Peek()
        {
            return _items.Count > 0 ? _items[0] : null;
        }

        /// <summary>
        /// First item matching the predicate, or null.
        /// </summary>
        public T Get(Predicate<T> match)
        {
            foreach (var item in _items)
            {
                if (match(item))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false and keeps the slot as it is when it is full.
        /// </summary>
        public bool Put(T item)
        {
            if (IsFull)
            {
                return false;
            }

            _items.Add(item);
            return true;
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
