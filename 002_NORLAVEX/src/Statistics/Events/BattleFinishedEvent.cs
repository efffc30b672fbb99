namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// A battle ended: Count is the player's number of finished battles, ActiveGame flags a
    /// battle the player took an active part in.
    /// </summary>
    public sealed class BattleFinishedEvent : StatisticEvent
    {
        public bool ActiveGame { get; set; }

        public int Count { get; set; }
    }
}
