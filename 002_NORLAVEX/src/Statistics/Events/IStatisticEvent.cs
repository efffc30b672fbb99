namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Basic in-game event interface.
    /// </summary>
    public interface IStatisticEvent
    {
        /// <summary>
        /// OrderId sets the order in which events were sent.
        /// </summary>
        int OrderId { get; set; }

        /// <summary>
        /// Event timestamp (postponed on client side)
        /// </summary>
        long Timestamp { get; set; }
        /// <summary>
        /// Version and SessionId tie each event to a client build and a session.
        /// </summary>
        string Version { get; set; }        
        string SessionId { get; set; }
    }
}
