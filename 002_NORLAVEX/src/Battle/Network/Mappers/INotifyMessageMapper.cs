namespace NORLAVEX.Battle.Network.Mappers
{
    /// <summary>
    /// Routes local notify messages to the notify handlers that send them to the server.
    /// </summary>
    public interface INotifyMessageMapper
    {
    }
}
