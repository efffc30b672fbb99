using System;
using NORLAVEX.Battle.Messages.Domain;

namespace NORLAVEX.Battle.Messages
{
    /// <summary>
    /// Adds and removes handlers for one exact message type.
    /// </summary>
    public interface IMessageSubscriber
    {
        void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : IMessage;

        void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : IMessage;
    }
}
