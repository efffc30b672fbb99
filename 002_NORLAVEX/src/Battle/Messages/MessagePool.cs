/*
 * Reuses message objects per concrete type to avoid allocations. At construction it scans the
 * assembly of Message for non-abstract subclasses and gives each one a queue. GetMessage dequeues
 * a spare instance or builds a new one, and Recycle clears a message and queues it for the next
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORLAVEX.Battle.Messages
{
    public class MessagePool<TMessage> where TMessage : Domain.IMessage
    {
        /// <summary>
        /// Matches keys with Type's == operator and Type's own hash code.
        /// </summary>
        private class MessageTypeComparer : IEqualityComparer<Type>
        {
            public bool Equals(Type x, Type y)
            {
                return x == y;
            }

            public int GetHashCode(Type obj)
            {
                return obj.GetHashCode();
            }
        }

        private readonly Dictionary<Type, Queue<TMessage>> _messagePool;

        public MessagePool()
        {
            _messagePool = new Dictionary<Type, Queue<TMessage>>(new MessageTypeComparer());
            var classTypes = typeof(Domain.Message).Assembly.GetTypes();
            foreach (var type in classTypes.Where(c => c.IsSubclassOf(typeof(Domain.Message)) && !c.IsAbstract))
            {
                _messagePool[type] = new Queue<TMessage>();
            }
        }

        public T GetMessage<T>() where T : TMessage
        {
            var message = AllocMessage(typeof(T));

            if (message != null)
            {
                return (T) message;
            }

            // Reached for any type without a queue, such as a type outside the assembly of Message
            // or one not derived from it.
            throw new NotSupportedException($"Message {typeof(T).Name} is not supported");
        }

        public TMessage GetMessage(Type messageType)
        {
            if (_messagePool.ContainsKey(messageType))
            {
                var message = AllocMessage(messageType);

                if (message != null)
                {
                    return message;
                }
            }

            throw new NotSupportedException($"Message {messageType} is not supported");
        }

        public void Recycle(TMessage message)
        {
            message.Clear();
            // Clear runs first, so a message whose type has no queue is still cleared but is not
            // kept.
            if (_messagePool.TryGetValue(message.GetType(), out var queue))
            {
                queue.Enqueue(message);
            }
        }

        private TMessage AllocMessage(Type messageType)
        {
            if (_messagePool.TryGetValue(messageType, out var queue))
            {
                // When the queue is empty, a fresh instance is built through the public
                // parameterless constructor. The queues therefore only ever hold instances that
                // were recycled.
                return queue.Count == 0 ? (TMessage) Activator.CreateInstance(messageType) : queue.Dequeue();
            }

            return default;
        }
    }
}
