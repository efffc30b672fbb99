using NORLAVEX.Battle.Messages.Domain;

namespace NORLAVEX.Battle.Messages
{
    /// <summary>
    /// Hands out pooled messages of one family.
    /// </summary>
    public interface IMessageContainer<T> where T : IMessage
    {
        TMessage GetMessage<TMessage>() where TMessage : T;
    }
}
