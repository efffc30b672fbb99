using NORLAVEX.Battle.Messages.Domain;

namespace NORLAVEX.Battle.Messages
{
    /// <summary>
    /// Takes sync messages from the pool and sends them to their subscribers.
    /// </summary>
    public interface IMessageSyncNotifier : IMessageContainer<IMessageSync>
    {
        void Send<TMessage>(TMessage messageSync) where TMessage : IMessageSync;
    }
}
