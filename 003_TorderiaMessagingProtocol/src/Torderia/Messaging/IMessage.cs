namespace Torderia.Messaging
{
    /// <summary>
    /// Marks a battle message type of the game client.
    /// </summary>
    public interface IMessage
    {
    }
}
