/*
 * Single entry point for battle messages. It hands out pooled instances from two separate pools,
 * one for notify messages and one for sync messages. It publishes them through one shared
 * dispatcher and then returns them to their pool. Callers take a message with GetMessage, fill it
 * and Send it; handlers run synchronously inside Send.
 */
using System;
using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;

namespace NORLAVEX.Battle.Messages
{
    public class MessageManager : IMessageNotifier, IMessageContainer<IMessageNotify>, IMessageSyncNotifier,
        IMessageContainer<IMessageSync>, IMessageSubscriber
    {
        private readonly MessageDispatcher<IMessage> _messageDispatcher;
        private readonly MessagePool<IMessageNotify> _messageNotifyPool;
        private readonly MessagePool<IMessageSync> _messageSyncPool;

        public MessageManager()
        {
            _messageDispatcher = new MessageDispatcher<IMessage>();
            _messageNotifyPool = new MessagePool<IMessageNotify>();
            _messageSyncPool = new MessagePool<IMessageSync>();
        }

        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : IMessage
        {
            _messageDispatcher.Add(handler);
        }

        public void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : IMessage
        {
            _messageDispatcher.Remove(handler);
        }

        void IMessageNotifier.Send<TMessage>(TMessage messageNotify)
        {
            // Only notify messages are stamped with the time since startup; sync messages keep
            // whatever Time they already carry.
            messageNotify.Time = Time.realtimeSinceStartup;
            _messageDispatcher.Dispatch(messageNotify);
            // Recycling right after dispatch clears the message and lets it be handed out again. A
            // handler must therefore copy any data it needs instead of keeping the instance.
            _messageNotifyPool.Recycle(messageNotify);
        }

        void IMessageSyncNotifier.Send<TMessage>(TMessage messageSync)
        {
            _messageDispatcher.Dispatch(messageSync);
            // Sync messages go back to their own pool, which is kept apart from the notify pool.
            _messageSyncPool.Recycle(messageSync);
        }

        TMessage IMessageContainer<IMessageNotify>.GetMessage<TMessage>()
        {
            return _messageNotifyPool.GetMessage<TMessage>();
        }

        TMessage IMessageContainer<IMessageSync>.GetMessage<TMessage>()
        {
            return _messageSyncPool.GetMessage<TMessage>();
        }
    }
}
