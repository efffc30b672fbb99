namespace NORLAVEX.Battle.Messages.Domain
{
    /// <summary>
    /// A message raised by the local game for the network layer and local listeners.
    /// </summary>
    public interface IMessageNotify : IMessage
    {
    }
}
