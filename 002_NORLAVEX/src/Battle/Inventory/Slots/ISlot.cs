/*
 * Contract for a bounded slot; Slot implements it by keeping items in put order in a reactive
 * collection, so Peek gives the oldest item.
 */
using System;
using System.Collections.Generic;

namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// An inventory slot of items of one kind.
    /// </summary>
    public interface ISlot<T> where T : class
    {
        int Capacity { get; }

        int Count { get; }

        bool IsEmpty { get; }

        bool IsFull { get; }

        IReadOnlyList<T> Items { get; }

        /// <summary>
        /// With true, a subscriber also gets the current count right away, not only later changes.
        /// </summary>
        IObservable<int> ObserveCountChanged(bool notifyCurrentCount = false);

        T Peek();

        T Get(Predicate<T> match);

        bool Put(T item);

        bool Remove(T item);

        void Clear();
    }
}
