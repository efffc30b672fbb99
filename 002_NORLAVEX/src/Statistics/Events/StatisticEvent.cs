namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Base of the game's events: the fields every event carries, filled by the pool and the
    /// statistics service.
    /// </summary>
    public abstract class StatisticEvent : IStatisticEvent
    {
        public int OrderId { get; set; }

        public long Timestamp { get; set; }

        public string Version { get; set; }

        public string SessionId { get; set; }
    }
}
