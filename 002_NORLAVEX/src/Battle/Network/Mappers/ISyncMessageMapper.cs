namespace NORLAVEX.Battle.Network.Mappers
{
    /// <summary>
    /// Routes server messages to the sync handlers.
    /// </summary>
    public interface ISyncMessageMapper
    {
    }
}
