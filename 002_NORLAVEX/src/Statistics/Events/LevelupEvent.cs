namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// The player reached Level.
    /// </summary>
    public sealed class LevelupEvent : StatisticEvent
    {
        public int Level { get; set; }
    }
}
