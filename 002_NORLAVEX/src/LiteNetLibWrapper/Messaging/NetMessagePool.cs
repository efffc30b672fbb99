/*
 * Fills one queue per message type found by reflection, each holding one ready instance. Getting a
 * message dequeues an instance or creates a new one when the queue is empty. Recycle clears a
 * message and queues it again, so each queue grows to the most instances of its type out at one
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderia.Messaging;

namespace LiteNetLibWrapper.Messaging
{
    /// <summary>
    /// One queue of reusable instances for each concrete NetMessage of the protocol assembly,
    /// found by type or by its MessageId.
    /// </summary>
    public class NetMessagePool
    {
        private readonly Dictionary<Type, Queue<NetMessage>> _pool = new Dictionary<Type, Queue<NetMessage>>();
        private readonly Dictionary<MessageId, Type> _typeById = new Dictionary<MessageId, Type>();

        public NetMessagePool()
        {
            // Only the assembly that declares NetMessage is scanned, so a subclass from any other
            // assembly has no queue and asking for it throws.
            var types = typeof(NetMessage).Assembly.GetTypes()
                .Where(type => type.IsSubclassOf(typeof(NetMessage)) && !type.IsAbstract);
            foreach (var type in types)
            {
                // The type needs a public parameterless constructor, and this first instance also
                // supplies the id mapped below.
                var message = (NetMessage) Activator.CreateInstance(type);
                var queue = new Queue<NetMessage>();
                queue.Enqueue(message);
                _pool[type] = queue;
                // If two types share an Id, the one scanned last keeps the mapping.
                _typeById[message.Id] = type;
            }
        }

        public TMessage GetMessage<TMessage>() where TMessage : NetMessage
        {
            return (TMessage) GetMessage(typeof(TMessage));
        }

        public NetMessage GetMessage(MessageId id)
        {
            if (_typeById.TryGetValue(id, out var type))
            {
                return GetMessage(type);
            }

            throw new NotSupportedException($"Message id {id} is not supported");
        }

        /// <summary>
        /// Clears the message and queues it for reuse; callers must not keep it.
        /// </summary>
        public void Recycle(NetMessage message)
        {
            message.Clear();
            // A message of a type with no queue is cleared but not kept.
            if (_pool.TryGetValue(message.GetType(), out var queue))
            {
                queue.Enqueue(message);
            }
        }

        private NetMessage GetMessage(Type type)
        {
            if (_pool.TryGetValue(type, out var queue))
            {
                return queue.Count == 0 ? (NetMessage) Activator.CreateInstance(type) : queue.Dequeue();
            }

            throw new NotSupportedException($"Message {type.Name} is not supported");
        }
    }
}
