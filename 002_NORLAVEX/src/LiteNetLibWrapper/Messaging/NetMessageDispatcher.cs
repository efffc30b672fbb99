/*
 * Keeps handlers per exact message type. Add files a handler under typeof(TMessage) and Dispatch
 * looks up message.GetType(), so a handler added for a base class never receives derived messages.
 * One dictionary holds every type's handler list through the non-generic base class. Handlers run
 * inside Dispatch on the caller's thread, and an exception from one stops the rest and reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using LiteNetLib;
using Torderia.Messaging;

namespace LiteNetLibWrapper.Messaging
{
    /// <summary>
    /// Routes each received message to the handlers registered for its exact runtime type, in
    /// the order they were added; a message with no handlers is dropped.
    /// </summary>
    public class NetMessageDispatcher
    {
        /// <summary>
        /// This untyped face of a handler list lets lists for different message types share one
        /// dictionary.
        /// </summary>
        private abstract class Subscriptions
        {
            public abstract void Invoke(NetPeer peer, NetMessage message);
        }

        private class Subscriptions<TMessage> : Subscriptions where TMessage : NetMessage
        {
            public event Action<NetPeer, TMessage> Handle;

            public override void Invoke(NetPeer peer, NetMessage message)
            {
                // The cast holds because Dispatch only reaches this list under the message's own
                // runtime type. Handle is null once every handler has been removed, and then
                // nothing runs.
                Handle?.Invoke(peer, (TMessage) message);
            }
        }

        private readonly Dictionary<Type, Subscriptions> _subscriptions = new Dictionary<Type, Subscriptions>();

        public void Dispatch(NetPeer peer, NetMessage message)
        {
            if (_subscriptions.TryGetValue(message.GetType(), out var subscriptions))
            {
                subscriptions.Invoke(peer, message);
            }
        }

        public void Add<TMessage>(Action<NetPeer, TMessage> handler) where TMessage : NetMessage
        {
            if (!_subscriptions.TryGetValue(typeof(TMessage), out var subscriptions))
            {
                subscriptions = new Subscriptions<TMessage>();
                _subscriptions.Add(typeof(TMessage), subscriptions);
            }

            ((Subscriptions<TMessage>) subscriptions).Handle += handler;
        }

        public void Remove<TMessage>(Action<NetPeer, TMessage> handler) where TMessage : NetMessage
        {
            // Removing a handler that was never added does nothing, and the emptied entry stays in
            // the dictionary.
            if (_subscriptions.TryGetValue(typeof(TMessage), out var subscriptions))
            {
                ((Subscriptions<TMessage>) subscriptions).Handle -= handler;
            }
        }
    }
}
