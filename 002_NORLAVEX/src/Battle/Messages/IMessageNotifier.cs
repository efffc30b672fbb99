using NORLAVEX.Battle.Messages.Domain;

namespace NORLAVEX.Battle.Messages
{
    /// <summary>
    /// Takes notify messages from the pool and sends them to their subscribers.
    /// </summary>
    public interface IMessageNotifier : IMessageContainer<IMessageNotify>
    {
        void Send<TMessage>(TMessage messageNotify) where TMessage : IMessageNotify;
    }
}
