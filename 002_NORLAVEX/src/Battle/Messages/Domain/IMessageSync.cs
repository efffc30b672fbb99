namespace NORLAVEX.Battle.Messages.Domain
{
    /// <summary>
    /// A message that carries the server's (or the offline simulation's) state to the game.
    /// </summary>
    public interface IMessageSync : IMessage
    {
    }
}
