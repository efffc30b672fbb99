namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Total play time in whole minutes, and the number of the current session.
    /// </summary>
    public sealed class TimeInGameEvent : StatisticEvent
    {
        public int Minutes { get; set; }

        public int SesionCount { get; set; }
    }
}
