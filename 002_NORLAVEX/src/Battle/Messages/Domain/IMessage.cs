namespace NORLAVEX.Battle.Messages.Domain
{
    /// <summary>
    /// A pooled battle message: stamped with a time and reset by Clear before it goes back to the
    /// pool.
    /// </summary>
    public interface IMessage
    {
        float Time { get; set; }

        void Clear();
    }
}
