using System;
using System.Collections.Generic;
using NORLAVEX.Statistics.Events;

namespace NORLAVEX.Statistics
{
    /// <summary>
    /// Keeps recycled events per type and hands them out again, creating one when none is free.
    /// Each event handed out gets the next OrderId, so ids follow the order events are taken.
    /// </summary>
    public sealed class EventPool<T> where T : IStatisticEvent
    {
        private readonly Dictionary<Type, Stack<T>> _free = new Dictionary<Type, Stack<T>>();
        private int _orderId;

        public TEvent GetEvent<TEvent>() where TEvent : T
        {
            Stack<T> free;
            var statisticEvent = _free.TryGetValue(typeof(TEvent), out free) && free.Count > 0
                ? (TEvent)free.Pop()
                : Activator.CreateInstance<TEvent>();

            statisticEvent.OrderId = ++_orderId;
            return statisticEvent;
        }

        public void Recycle(T statisticEvent)
        {
            Stack<T> free;
            if (!_free.TryGetValue(statisticEvent.GetType(), out free))
                _free[statisticEvent.GetType()] = free = new Stack<T>();

            free.Push(statisticEvent);
        }
    }
}
