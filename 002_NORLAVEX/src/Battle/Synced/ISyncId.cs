namespace NORLAVEX.Battle.Synced
{
    /// <summary>
    /// A sync message that belongs to one player.
    /// </summary>
    public interface ISyncId
    {
        int PlayerId { get; }
    }
}
