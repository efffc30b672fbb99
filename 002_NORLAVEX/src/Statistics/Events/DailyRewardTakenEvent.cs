namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// A daily reward was claimed: TotalTakenCount counts all claims so far, LastReward marks the
    /// last reward of the chain.
    /// </summary>
    public sealed class DailyRewardTakenEvent : StatisticEvent
    {
        public bool LastReward { get; set; }

        public int TotalTakenCount { get; set; }
    }
}
