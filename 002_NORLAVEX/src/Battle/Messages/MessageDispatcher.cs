/*
 * Routes each message to the handlers registered for its exact runtime type. Handlers are kept per
 * type in a dictionary of typed event holders, so one untyped Dispatch call can reach strongly
 * typed delegates. Add creates a holder on first use, and Remove only detaches a handler from an
 * existing holder.
 */
using System;
using System.Collections.Generic;

namespace NORLAVEX.Battle.Messages
{
    public class MessageDispatcher<T> where T : Domain.IMessage
    {
        /// <summary>
        /// Untyped handle that lets one dictionary hold holders for different message types.
        /// </summary>
        private abstract class Subscriptions
        {
            public abstract void Invoke(T message);
        }

        private class Subscriptions<TMessage> : Subscriptions where TMessage : T
        {
            public event Action<TMessage> Handle;

            public override void Invoke(T message)
            {
                // This cast holds because each holder is stored under the typeof of its own type
                // argument.
                Handle?.Invoke((TMessage) message);
            }
        }

        private readonly Dictionary<Type, Subscriptions> _subscriptions;

        public MessageDispatcher()
        {
            _subscriptions = new Dictionary<Type, Subscriptions>();
        }

        public void Dispatch(T message)
        {
            // The lookup uses the exact type. A handler added for DealDamageMessage is not called
            // for a DealDamageSync, and a type with no handlers is ignored.
            if (_subscriptions.TryGetValue(message.GetType(), out var subscriptions))
            {
                subscriptions.Invoke(message);
            }
        }

        public void Add<TMessage>(Action<TMessage> handler) where TMessage : T
        {
            if (!_subscriptions.TryGetValue(typeof(TMessage), out var subscriptions))
            {
                subscriptions = new Subscriptions<TMessage>();
                _subscriptions.Add(typeof(TMessage), subscriptions);
            }

            ((Subscriptions<TMessage>) subscriptions).Handle += handler;
        }

        public void Remove<TMessage>(Action<TMessage> handler) where TMessage : T
        {
            if (_subscriptions.TryGetValue(typeof(TMessage), out var subscriptions))
            {
                ((Subscriptions<TMessage>) subscriptions).Handle -= handler;
            }
        }
    }
}
